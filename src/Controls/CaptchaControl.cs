/*
 * Draws a captcha link and image for the text already stored in the session. During OnInit, when
 * the session holds a captcha value, it builds a Captcha with a per-session .wav path and the
 * CaptchaSound setting. It then appends the colours, size and font size to ImageUrl as a query
 * string, so the image page can redraw the same captcha. When a sound file name comes back,
 * NavigateUrl points to it.
 */
using System;
using System.Text;
using System.Web;
using System.Configuration;
using System.IO;
using System.Web.UI;

using FenviTec.Common.Web;
using FenviTec.Common.Web.UI.WebControls;
using FenviTec.Common.UI.Security;
using FenviTec.Common.System.String;

using FenviTec.Publisher.Common.Keys;
using FenviTec.Publisher.UI.Web.Windows;
using FenviTec.Publisher.UI.Web.ViewsInterfaces;

namespace FenviTec.Publisher.UI.Web.Controls
{
    #region Captcha Control
    [ToolboxData("<{0}:CaptchaControl runat=server />")]
    public class CaptchaControl : ImageSpan
    {
        #region Constants

        /// <summary>
        /// These query keys must match the literal names CaptchaImageWindow reads ("a", "r", "aBk",
        /// "width" and so on); renaming one here without changing it there drops that value.
        /// </summary>
        public const string AlphaKey = "a";
        public const string RedKey = "r";
        public const string GreenKey = "g";
        public const string BlueKey = "b";

        public const string AlphaBkKey = "aBk";
        public const string RedBkKey = "rBk";
        public const string GreenBkKey = "gBk";
        public const string BlueBkKey = "bBk";

        public const string WidthKey = "width";
        public const string HeightKey = "height";
        public const string RelativeFontSizeKey = "relativefontsize";

        #endregion

        #region Public Properties

        /// <summary>
        /// Colour components are kept as strings and placed into the URL as they stand; the image
        /// page converts them with ToInt32.
        /// </summary>
        public string Alpha { get; set; }
        public string Red { get; set; }
        public string Green { get; set; }
        public string Blue { get; set; }

        public string AlphaBk { get; set; }
        public string RedBk { get; set; }
        public string GreenBk { get; set; }
        public string BlueBk { get; set; }

        public double RelativeFontSize { get; set; }

        #endregion

        #region Protected Methods

        protected override void OnInit(EventArgs e)
        {
            var current = HttpContext.Current;

            // Without a session or a stored captcha value, nothing is built and ImageUrl and
            // NavigateUrl keep their markup values.
            if (current.Session != null && current.Session[SessionKeys.Captcha] != null)
            {
                var captcha = new Captcha(
                    (string)current.Session[SessionKeys.Captcha],
                    (int)Width.Value,
                    (int)Height.Value,
                    RelativeFontSize,
                    GetTempFilename(), 
                    ConfigurationManager.AppSettings["CaptchaSound"].ToBoolean());

                var imageUrlStringBuilder = new StringBuilder(ImageUrl);
                
                // The first pair starts with "?", so ImageUrl must have no query string yet. For
                // example, ImageUrl "Captcha.aspx" with Alpha "255" and Red "0" begins
                // "Captcha.aspx?a=255&r=0".
                imageUrlStringBuilder.AppendFormat("?{0}={1}", AlphaKey, Alpha);
                imageUrlStringBuilder.AppendFormat("&{0}={1}", RedKey, Red);
                imageUrlStringBuilder.AppendFormat("&{0}={1}", GreenKey, Green);
                imageUrlStringBuilder.AppendFormat("&{0}={1}", BlueKey, Blue);

                imageUrlStringBuilder.AppendFormat("&{0}={1}", AlphaBkKey, AlphaBk);
                imageUrlStringBuilder.AppendFormat("&{0}={1}", RedBkKey, RedBk);
                imageUrlStringBuilder.AppendFormat("&{0}={1}", GreenBkKey, GreenBk);
                imageUrlStringBuilder.AppendFormat("&{0}={1}", BlueBkKey, BlueBk);

                imageUrlStringBuilder.AppendFormat("&{0}={1}", WidthKey, Width.Value);
                imageUrlStringBuilder.AppendFormat("&{0}={1}", HeightKey, Height.Value);
                imageUrlStringBuilder.AppendFormat("&{0}={1}", RelativeFontSizeKey, RelativeFontSize);

                ImageUrl = imageUrlStringBuilder.ToString();

                if (!string.IsNullOrEmpty(captcha.SoundFilename))
                {
                    // Every occurrence of the App_Path setting is removed from the sound file
                    // path, leaving the remainder as the link target.
                    NavigateUrl = captcha.SoundFilename.Replace(ConfigurationManager.AppSettings["App_Path"], string.Empty);
                }
            }

            base.OnInit(e);
        }

        /// <summary>
        /// Returns the .wav path for the current session under Asset_Dir combined with Sound_Dir,
        /// mapped against App_Path. Returns null when that directory cannot be resolved or does not
        /// exist.
        /// </summary>
        private static string GetTempFilename()
        {
            var soundDir = Path.Combine(
                ConfigurationManager.AppSettings["Asset_Dir"], 
                ConfigurationManager.AppSettings["Sound_Dir"]);

            if (!string.IsNullOrEmpty(soundDir))
            {
                soundDir = HttpServerUtilityHelper.MapPath(ConfigurationManager.AppSettings["App_Path"], soundDir);

                if (!string.IsNullOrEmpty(soundDir) && Directory.Exists(soundDir))
                {
                    // The session ID is the file name, so each session reuses one file. Session
                    // "abc" in folder D gives D\abc.wav.
                    return Path.ChangeExtension(Path.Combine(soundDir, HttpContext.Current.Session.SessionID), "wav");
                }
            }

            return null;
        }

        #endregion
    }
    #endregion
}
