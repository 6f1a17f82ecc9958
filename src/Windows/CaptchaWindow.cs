/*
 * Serves the captcha image. CaptchaWindow hooks Load to a virtual PageLoad in its constructor, so
 * subclasses only override PageLoad. CaptchaImageWindow reads the colour, size and font values
 * that CaptchaControl wrote into the query string. It clamps width and height, then redraws the
 * session's captcha text and writes it to the response as a JPEG. The session must already hold
 * the captcha value, or the request throws.
 */
using System;
using System.Web.UI;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

using FenviTec.Common.UI;
using FenviTec.Common.UI.Security;
using FenviTec.Common.System.String;
using FenviTec.Common.Web.UI;

using FenviTec.Publisher.Common.Keys;

using FenviTec.Publisher.UI.Web.Controllers;

namespace FenviTec.Publisher.UI.Web.Windows
{
    #region Simple Captcha Window
    public class CaptchaWindow : Page
    {
        public CaptchaWindow()
        {
            // Wiring the handler here means an override of PageLoad runs on Load without any other
            // registration.
            Load += PageLoad;
        }

        protected virtual void PageLoad(object sender, EventArgs e)
        {
        }
    }
    #endregion
    #region Captcha Image Window
    public class CaptchaImageWindow : CaptchaWindow
    {
        protected override void PageLoad(object sender, EventArgs e)
        {
            var context = HttpContext.Current;

            // Throws when session state is off or no captcha text was stored for this session.
            if (context.Session == null || context.Session[SessionKeys.Captcha] == null)
            {
                throw new Exception("Error: Captcha requires Session object.");
            }

            var alpha = WebUtils.GetValueFromQueryString("a").ToInt32();
            var red = WebUtils.GetValueFromQueryString("r").ToInt32();
            var green = WebUtils.GetValueFromQueryString("g").ToInt32();
            var blue = WebUtils.GetValueFromQueryString("b").ToInt32();

            var alphaBk = WebUtils.GetValueFromQueryString("aBk").ToInt32();
            var redBk = WebUtils.GetValueFromQueryString("rBk").ToInt32();
            var greenBk = WebUtils.GetValueFromQueryString("gBk").ToInt32();
            var blueBk = WebUtils.GetValueFromQueryString("bBk").ToInt32();

            // Width and height are capped at ImageCreateWindow.MaxImageSize; a requested width
            // above that limit becomes the limit. No lower bound is applied.
            var width = Math.Min(WebUtils.GetValueFromQueryString("width").ToInt32(), ImageCreateWindow.MaxImageSize);
            var height = Math.Min(WebUtils.GetValueFromQueryString("height").ToInt32(), ImageCreateWindow.MaxImageSize);
            var relativeFontSize = WebUtils.GetValueFromQueryString("relativefontsize").ToDouble();

            // The using block disposes the captcha once its image has been written.
            using (var captcha = new Captcha((string)context.Session[SessionKeys.Captcha],
                                      alpha, red, green, blue,
                                      alphaBk, redBk, greenBk, blueBk,
                                      width, height, relativeFontSize))
            {
                // Clearing the buffered output first leaves only the JPEG bytes in the response
                // body.
                Response.Clear();
                Response.ContentType = "image/jpeg";

                captcha.Image.Save(context.Response.OutputStream, ImageFormat.Jpeg);
            }
        }
    }
    #endregion
}
