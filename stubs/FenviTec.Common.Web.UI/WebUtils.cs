// Stand-in for the maker's common library (FenviTec.Common), which cannot be had here: its request and control helpers.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FenviTec.Common.System.String;

namespace FenviTec.Common.Web.UI
{
    public static class WebUtils
    {
        public static string GetValueFromQueryString(string key)
        {
            return HttpContext.Current.Request.QueryString[key];
        }

        public static int GetValueFromQueryStringAsInt(string key)
        {
            return GetValueFromQueryString(key).ToInt32();
        }

        /// <summary>
        /// The text of a text box, HTML-encoded as the site stores it, or the selected value of a
        /// list, which holds the stored value; null for no control.
        /// </summary>
        public static string GetValueFromControlAsString(Control control)
        {
            var textControl = control as ITextControl;
            return textControl == null ? null : control is TextBox ? HttpUtility.HtmlEncode(textControl.Text) : textControl.Text;
        }

        public static int GetValueFromControlAsInt(Control control)
        {
            return GetValueFromControlAsString(control).ToInt32();
        }
    }
}
