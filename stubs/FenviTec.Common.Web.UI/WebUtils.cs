// Stand-in for the maker's common library (FenviTec.Common), which cannot be had here: its request and control helpers.
using System.Web;
using System.Web.UI;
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
        /// The text of a text box or the selected value of a list; null for no control.
        /// </summary>
        public static string GetValueFromControlAsString(Control control)
        {
            var textControl = control as ITextControl;
            return textControl == null ? null : textControl.Text;
        }

        public static int GetValueFromControlAsInt(Control control)
        {
            return GetValueFromControlAsString(control).ToInt32();
        }
    }
}
