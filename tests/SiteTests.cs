/*
 * Checks pages of the running site through SiteClient: the shared page shell with its title, meta
 * tags, script list, footer and breadcrumb, then the captcha image and sound and the text-to-image
 * page. Binary answers are checked by reading header bytes from the JPEG, WAV and GIF formats, not
 * by decoding whole images.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace FenviTec.Publisher.UI.Web.Tests
{
    /// <summary>
    /// The site shell, the captcha image and sound, and text to image.
    /// </summary>
    public class SiteTests
    {
        /// <summary>
        /// xUnit makes a new instance per test, so every test starts with an empty cookie jar and a
        /// new session.
        /// </summary>
        private readonly SiteClient _site = new SiteClient();

        [Fact]
        public void HomePageHasTheShell()
        {
            // A script in a folder of the script folder, named as one outside it.
            string folder = "t" + Guid.NewGuid().ToString("N");
            // Assets is found two folders above the folder that holds the site database file.
            string scripts = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(SiteClient.DatabaseFile)), "Assets", "js", folder);
            Directory.CreateDirectory(scripts);
            File.WriteAllText(Path.Combine(scripts, "calendar.js"), "");
            _site.Get("Default.aspx");
            // The folder is removed once the page is fetched; the assertions only need the HTML
            // already read.
            Directory.Delete(scripts, true);

            // Carriage returns are removed so the check works whatever line endings the server
            // writes.
            Assert.Contains("<title>\n\tWelcome | publisher.localhost\n</title>", _site.Html.Replace("\r", ""));
            Assert.Contains("<meta name=\"keywords\" content=\"products, prices, publisher\">", _site.Html);
            Assert.Contains("<meta name=\"description\" content=\"Products and prices from the publisher.\">", _site.Html);
            Assert.Contains("<meta http-equiv=\"P3P\" content=\"CP=&quot;NOI DSP COR NID CUR OUR NOR&quot;\">", _site.Html);
            Assert.Contains("<link rel=\"shortcut icon\" href=\"favicon.ico\" />", _site.Html);
            Assert.Contains("href=\"Assets/css/style.css\"", _site.Html);
            Assert.Contains("src=\"Assets/js/calendar.js\"", _site.Html);
            Assert.Contains("src=\"Assets/js/" + folder + "/calendar.js\"", _site.Html);
            // The footer year must follow the server's clock, so the test compares it with the
            // current year.
            Assert.Equal(DateTime.Now.Year.ToString(), _site.Text("CopyrightYearLabel"));
            Assert.Equal("Publisher Ltd", _site.Text("CopyrightCompanyLabel"));
            Assert.Contains("</a><span>Home</span><a id=\"ctl00_MainSiteMapPath_SkipLink\">", _site.Html);
            Assert.Contains("<li class=''><a href='/Admin/People.aspx'>Admin</a></li>", _site.Html);
        }

        [Fact]
        public void PagesUnderTheFirstSectionHideTheRootInTheBreadcrumb()
        {
            _site.Get("Account/Login.aspx");
            Assert.Contains("<span><a href=\"/Default.aspx\">Home</a></span><span> &gt; </span><span>Account</span>", _site.Html);
            Assert.Contains("<li class='menuHighlighted'><a href='/Account/Login.aspx'>Account</a></li>", _site.Html);

            _site.Get("ProductsPrices.aspx");
            // ProductsPrices shows Products as its parent and Buy as its own title in both the
            // breadcrumb and the title tag.
            Assert.Contains("/></a><span><a href=\"/Products.aspx\">Products</a></span><span> &gt; </span><span>Buy</span><a id", _site.Html);
            Assert.Contains("<title>\n\tBuy | publisher.localhost\n</title>", _site.Html.Replace("\r", ""));
        }

        [Fact]
        public void CaptchaImageIsAJpegOfTheRequestedSize()
        {
            // Loading a page first sets up the session that the captcha draws from.
            _site.Get("Default.aspx");
            byte[] jpeg = _site.GetBytes("CaptchaImage.aspx?a=255&r=0&g=0&b=128&aBk=255&rBk=255&gBk=255&bBk=255&width=180&height=50&relativefontsize=0.6");

            Assert.Equal("image/jpeg", _site.Response.Content.Headers.ContentType.MediaType);
            // FF C0 is the JPEG baseline frame marker; stopping nine bytes before the end keeps
            // frame + 8 inside the array.
            int frame = Enumerable.Range(0, jpeg.Length - 9).First(i => jpeg[i] == 0xFF && jpeg[i + 1] == 0xC0);
            // After the marker come two length bytes and one precision byte, so height is the
            // big-endian pair at offsets 5 and 6 and width the pair at 7 and 8.
            Assert.Equal(50, jpeg[frame + 5] * 256 + jpeg[frame + 6]);
            Assert.Equal(180, jpeg[frame + 7] * 256 + jpeg[frame + 8]);
        }

        [Fact]
        public void CaptchaSoundIsAWavOfTheSessionsCharacters()
        {
            _site.Get("Default.aspx");
            byte[] first = _site.GetBytes("CaptchaSound.aspx");
            byte[] again = _site.GetBytes("CaptchaSound.aspx");
            var other = new SiteClient();
            other.Get("Default.aspx");

            Assert.Equal("audio/wav", _site.Response.Content.Headers.ContentType.MediaType);
            Assert.Equal("RIFF", Encoding.ASCII.GetString(first, 0, 4));
            Assert.Equal("WAVE", Encoding.ASCII.GetString(first, 8, 4));
            // Two requests in one session must give the same bytes, so the sound follows the
            // session's characters.
            Assert.Equal(first, again);
            // A second client has its own session and so different characters and different audio.
            Assert.NotEqual(first, other.GetBytes("CaptchaSound.aspx"));
        }

        [Fact]
        public void TextImageComesInTheRequestedType()
        {
            byte[] gif = _site.GetBytes("ImageCreate.aspx?text=Hello");
            Assert.Equal("GIF8", Encoding.ASCII.GetString(gif, 0, 4));
            // Bytes 6 and 7 of a GIF hold the screen width, low byte first, so 62 + 0 * 256 gives
            // a width of 62.
            Assert.Equal(62, gif[6] + gif[7] * 256);

            byte[] jpeg = _site.GetBytes("ImageCreate.aspx?text=Hello&type=jpeg");
            // FF D8 is the JPEG start-of-image marker.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg.Take(2).ToArray());

            Assert.Equal("Type png not supported.", _site.Get("ImageCreate.aspx?text=Hello&type=png"));

            // With no text the error message is drawn: 70 characters at 10pt make 875 pixels.
            byte[] error = _site.GetBytes("ImageCreate.aspx");
            // The error image is a GIF, so its width is read from the same bytes as above.
            Assert.Equal(875, error[6] + error[7] * 256);
        }
    }
}
