/*
 * Streams the audio form of the captcha held in session as a WAV response: the session text builds
 * a Captcha, and its sound stream is copied to the output in reads of up to 1000 bytes.
 */
namespace FenviTec.Publisher.UI.Web.Windows
{
    using System;
    using System.IO;
    using System.Web;
    using FenviTec.Common.UI.Security;
    using FenviTec.Publisher.Common.Keys;

    public class CaptchaSoundWindow : CaptchaWindow
    {
        protected override void PageLoad(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            // Without a session or a stored captcha, nothing is written.
            if (context.Session != null && context.Session[SessionKeys.Captcha] != null)
            {
                var captcha = new Captcha((string)context.Session[SessionKeys.Captcha]);
                Response.Clear();
                Response.ContentType = "audio/wav";
                Stream audioStream = captcha.SoundStream;
                captcha.Dispose();
                audioStream.Seek(0, SeekOrigin.Begin);
                const int chunk = 1000;
                int bytesRead;
                var buffer = new byte[audioStream.Length];
                // Each pass reads up to 1000 bytes into the front of the buffer and writes what it
                // got. A short read ends the loop, so 2500 bytes go out as 1000, 1000 and 500,
                // while exactly 2000 bytes need a third read that returns 0 and writes nothing.
                do
                {
                    bytesRead = audioStream.Read(buffer, 0, chunk);
                    if (bytesRead > 0)
                    {
                        context.Response.OutputStream.Write(buffer, 0, bytesRead);
                    }
                } while (bytesRead == chunk);
            }
        }
    }
}
