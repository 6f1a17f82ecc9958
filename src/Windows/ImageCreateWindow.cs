/*
 * Draws text from the query string onto a bitmap and writes it to the response as a GIF or JPEG.
 * Page_Load reads every parameter through the getQueryStringValue helpers, fills in defaults, and
 * turns the strings into a FontStyle and two Colors. createImage then sizes the bitmap, paints the
 * background and text, and encodes it. Missing or unparsable values never fail the request: they
 * fall back to defaults or, for the size, to an estimate from the text.
 */
namespace FenviTec.Publisher.UI.Web.Windows
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Web;
    using System.Web.UI;

    /// <summary>
    /// Renders query string text as an image.
    /// </summary>
    public class ImageCreateWindow : Page
    {
        #region Declarations

        private const string ErrorMsgText = "No text defined. Add Querystring key/value pair e.g. text=Some%20text.";
        private const string DefaultFont = "Arial";
        private const float DefaultFontSize = 10;
        private const string DefaultFontColor = "#000000";
        private const string DefaultBGColor = "#FFFFFF";
        // The widest and highest image drawn, in pixels, here and by the captcha: a bigger one
        // would take the site's memory.
        public const int MaxImageSize = 2000;

        #endregion

        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            // Missing text falls back to ErrorMsgText, so the image itself tells the caller which
            // parameter to add.
            string text = getQueryStringValue("text");
            string font = getQueryStringValue("font");
            float fontSize = getQueryStringValueFloat("font-size");
            string fontWeight = getQueryStringValue("font-weight");
            string fontStyle = getQueryStringValue("font-style");
            string fontDecoration = getQueryStringValue("font-decoration");
            string fontColor = getQueryStringValue("font-color");
            string backgroundColor = getQueryStringValue("bg-color");
            int width = getQueryStringValueInt("width");
            int height = getQueryStringValueInt("height");
            string contentType = getQueryStringValue("type");
            bool antialias = getQueryStringValueBool("antialias");
            if (string.IsNullOrEmpty(text))
            {
                text = ErrorMsgText;
            }
            if (string.IsNullOrEmpty(font))
            {
                font = DefaultFont;
            }
            // A font size that is absent, unparsable, zero or negative arrives as 0 or less and is
            // replaced by 10.
            if (fontSize <= 0)
            {
                fontSize = DefaultFontSize;
            }
            if (string.IsNullOrEmpty(fontColor))
            {
                fontColor = DefaultFontColor;
            }
            if (string.IsNullOrEmpty(backgroundColor))
            {
                backgroundColor = DefaultBGColor;
            }
            // A bare six-character hex value gains its hash, so ff0000 becomes #ff0000. Values of
            // any other length, such as a colour name, are left for getColor to resolve.
            if (!fontColor.StartsWith("#") && fontColor.Length == 6)
            {
                fontColor = "#" + fontColor;
            }
            if (!backgroundColor.StartsWith("#") && backgroundColor.Length == 6)
            {
                backgroundColor = "#" + backgroundColor;
            }

            FontStyle newFontStyle = getFontStyle(fontWeight, fontStyle, fontDecoration);
            Color newFontColor = getColor(fontColor, DefaultFontColor);
            Color newBGColor = getColor(backgroundColor, DefaultBGColor);
            createImage(text, font, fontSize, newFontStyle, newFontColor, newBGColor, width, height, contentType, antialias);
        }

        #endregion

        #region Custom Methods

        private void createImage(string text, string fontTypeface, float fontSize, FontStyle fontStyle, Color fontColor, Color bgColor, int width, int height, string contentType, bool antialias)
        {
            // Only gif and jpeg are encoded, and a missing type means gif.
            if (string.IsNullOrEmpty(contentType))
            {
                contentType = "gif";
            }
            using (var font = new Font(fontTypeface, fontSize, fontStyle))
            {
                // With no width given, each character is assumed to need 1.25 times the point
                // size: 20 characters at 10 pt give floor(10 × 20 × 1.25) = 250 pixels.
                if (width <= 0)
                {
                    width = Convert.ToInt32(Math.Floor(font.SizeInPoints * text.Length * 1.25));
                }
                // A very small font can floor to 0, and the bitmap needs at least one pixel in
                // each direction.
                if (width < 1)
                {
                    width = 1;
                }
                if (height <= 0)
                {
                    // With no height given, it defaults to 1.25 times the font's line height.
                    height = Convert.ToInt32(Math.Floor(font.GetHeight() * 1.25));
                }
                if (height < 1)
                {
                    height = 1;
                }
                // Clamping comes after the estimate, so long text is cut off at the right edge
                // instead of growing the bitmap past MaxImageSize.
                width = Math.Min(width, MaxImageSize);
                height = Math.Min(height, MaxImageSize);

                using (var img = new Bitmap(width, height, PixelFormat.Format24bppRgb))
                using (Graphics imgContext = Graphics.FromImage(img))
                {
                    imgContext.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                    if (antialias)
                    {
                        imgContext.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    }
                    // The background is filled first and the text is drawn over it from the
                    // top-left corner. Each brush is disposed as soon as it has been used.
                    Brush brush = new SolidBrush(bgColor);
                    imgContext.FillRectangle(brush, 0, 0, width, height);
                    brush.Dispose();
                    brush = new SolidBrush(fontColor);
                    imgContext.DrawString(text, font, brush, 0, 0);
                    brush.Dispose();
                    HttpContext context = HttpContext.Current;
                    switch (contentType)
                    {
                        case ("gif"):
                            Response.ContentType = "image/gif";
                            img.Save(context.Response.OutputStream, ImageFormat.Gif);
                            break;
                        case ("jpeg"):
                            Response.ContentType = "image/jpeg";
                            img.Save(context.Response.OutputStream, ImageFormat.Jpeg);
                            break;
                        // Any other type gets a text message instead of an image. The value is
                        // HTML-encoded because it comes straight from the query string.
                        default:
                            Response.Write("Type " + HttpUtility.HtmlEncode(contentType) + " not supported.");
                            break;
                    }
                }
            }
        }

        #region Parameter Handling Methods

        /// <summary>
        /// Builds the style by substring match, so the values combine freely: a weight of bold with
        /// a decoration of underline line-through gives Bold, Underline and Strikeout.
        /// </summary>
        private FontStyle getFontStyle(string fontWeight, string fontStyle, string fontDecoration)
        {
            var newFontStyle = FontStyle.Regular;
            if (fontWeight != null && fontWeight.IndexOf("bold") > -1)
            {
                newFontStyle = FontStyle.Bold;
            }
            if (fontStyle != null && fontStyle.IndexOf("italic") > -1)
            {
                newFontStyle |= FontStyle.Italic;
            }
            if (fontDecoration != null)
            {
                if (fontDecoration.IndexOf("underline") > -1)
                {
                    newFontStyle |= FontStyle.Underline;
                }
                if (fontDecoration.IndexOf("line-through") > -1)
                {
                    newFontStyle |= FontStyle.Strikeout;
                }
            }
            return newFontStyle;
        }

        /// <summary>
        /// Returns an empty string, never null, for a missing or empty key, so callers test only
        /// for empty.
        /// </summary>
        private string getQueryStringValue(string key)
        {
            HttpContext context = HttpContext.Current;
            string paramValue = string.Empty;
            if (!string.IsNullOrEmpty(context.Request.QueryString[key]))
            {
                paramValue = context.Request.QueryString[key];
            }
            return paramValue;
        }

        /// <summary>
        /// Accepts whatever ColorTranslator.FromHtml reads, which includes #RRGGBB hex values and
        /// named colours such as red.
        /// </summary>
        private static Color getColor(string htmlColor, string defaultColor)
        {
            try
            {
                return ColorTranslator.FromHtml(htmlColor);
            }
            catch (Exception)
            {
                // A value that is no HTML colour gives the default one.
                return ColorTranslator.FromHtml(defaultColor);
            }
        }

        /// <summary>
        /// Only the exact lower-case string true turns the flag on; True or 1 leave it off.
        /// </summary>
        private bool getQueryStringValueBool(string key)
        {
            return (getQueryStringValue(key) == "true");
        }

        /// <summary>
        /// Returns 0 for a missing or unparsable value, which Page_Load and createImage treat as
        /// not given.
        /// </summary>
        private int getQueryStringValueInt(string key)
        {
            int returnValue = 0;
            string intAsString = getQueryStringValue(key);

            if (!string.IsNullOrEmpty(intAsString))
            {
                int.TryParse(intAsString, out returnValue);
            }

            return returnValue;
        }

        /// <summary>
        /// float.TryParse reads the value in the current culture's number format, and a failed
        /// parse leaves 0, which means not given.
        /// </summary>
        private float getQueryStringValueFloat(string key)
        {
            float returnValue = 0;
            string floatAsString = getQueryStringValue(key);

            if (!string.IsNullOrEmpty(floatAsString))
            {
                float.TryParse(floatAsString, out returnValue);
            }

            return returnValue;
        }

        #endregion

        #endregion
    }
}
