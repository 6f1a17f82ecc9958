// Stand-in for the maker's common library (FenviTec.Common), which cannot be had here: its analytics control.
using System.Web;
using System.Web.UI;

namespace FenviTec.Common.Web.UI.WebControls
{
    /// <summary>
    /// Renders the analytics tracking snippet for TrackerId; renders nothing without one.
    /// </summary>
    public class GoogleAnalytics : Control
    {
        public string TrackerId { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(TrackerId))
            {
                return;
            }
            string id = HttpUtility.JavaScriptStringEncode(TrackerId);
            writer.Write("<script async src=\"https://www.googletagmanager.com/gtag/js?id={0}\"></script>", HttpUtility.UrlEncode(TrackerId));
            writer.Write("<script>window.dataLayer=window.dataLayer||[];function gtag(){{dataLayer.push(arguments);}}gtag('js',new Date());gtag('config','{0}');</script>", id);
        }
    }
}
