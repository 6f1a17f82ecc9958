// Stand-in for the maker's common library (FenviTec.Common), which cannot be had here: its image span control.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FenviTec.Common.Web.UI.WebControls
{
    /// <summary>
    /// A span holding an image, wrapped in a link when NavigateUrl is set.
    /// </summary>
    public class ImageSpan : WebControl
    {
        public ImageSpan() : base(HtmlTextWriterTag.Span)
        {
        }

        public string ImageUrl { get; set; }

        public string NavigateUrl { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(NavigateUrl))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Href, ResolveUrl(NavigateUrl));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveUrl(ImageUrl ?? string.Empty));
            writer.AddAttribute(HtmlTextWriterAttribute.Alt, ToolTip);
            if (!Width.IsEmpty)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Width, Width.Value.ToString());
            }
            if (!Height.IsEmpty)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Height, Height.Value.ToString());
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
            if (!string.IsNullOrEmpty(NavigateUrl))
            {
                writer.RenderEndTag();
            }
        }
    }
}
