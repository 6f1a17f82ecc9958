/*
 * Drives the running site over HTTP the way a browser would. Each request goes through one
 * HttpClient that shares the Cookies container, so session and login cookies carry from page to
 * page. Read stores the last response, its final URL and its HTML, and Submit, PostBack, Text and
 * Value all work on that stored page. Form rebuilds the page's post body with regular expressions
 * from inputs, selects and textareas, and then applies the caller's overrides, which are matched
 * by the end of the ASP.NET name after a "$". Post sends the body to the form's action, resolved
 * against the current URL, and reads the answer as the new page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace FenviTec.Publisher.UI.Web.Tests
{
    /// <summary>
    /// A browser of the running site: keeps cookies, follows redirects and posts the page's form
    /// back with its hidden state, as a browser does.
    /// </summary>
    public class SiteClient
    {
        /// <summary>
        /// Each setting comes from an environment variable; only the site address has a default.
        /// </summary>
        public static readonly Uri Root = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8471/");
        public static readonly string Maildir = Environment.GetEnvironmentVariable("SITE_MAILDIR");
        public static readonly string DatabaseFile = Environment.GetEnvironmentVariable("SITE_DB");

        public readonly CookieContainer Cookies = new CookieContainer();
        private readonly HttpClient _client;

        public SiteClient()
        {
            // The handler shares the public Cookies container, so tests can inspect or seed
            // cookies between requests.
            _client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies });
        }

        public HttpResponseMessage Response { get; private set; }
        public string Html { get; private set; }
        public Uri Url { get; private set; }

        public string Get(string path)
        {
            return Read(_client.GetAsync(new Uri(Root, path)).Result);
        }

        public byte[] GetBytes(string path)
        {
            // Sets Response but leaves Html and Url alone, so a later Submit still works on the
            // last page fetched with Get.
            Response = _client.GetAsync(new Uri(Root, path)).Result;
            return Response.Content.ReadAsByteArrayAsync().Result;
        }

        /// <summary>
        /// Clicks the submit button whose name ends with button, after setting each field whose
        /// name ends with a given key (null unticks a box).
        /// </summary>
        public string Submit(string button, params (string Field, string Value)[] values)
        {
            Dictionary<string, string> form = Form(values);
            // First throws if no name ends with "$" plus the button, for example when the wrong
            // page is loaded.
            string name = Names().First(n => n.EndsWith("$" + button));
            // Form leaves out submit buttons, so only the clicked button's name and value are
            // added, as a browser sends.
            form[name] = Attribute(Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value, "value") ?? string.Empty;
            return Post(form);
        }

        /// <summary>
        /// Follows a javascript:__doPostBack link whose target ends with target and whose
        /// argument is argument, e.g. a grid's ("GvControl", "Sort$Name").
        /// </summary>
        public string PostBack(string target, string argument, params (string Field, string Value)[] values)
        {
            // Decodes the HTML first, so single quotes that are entity-encoded in href attributes
            // match the pattern.
            Match link = Regex.Matches(WebUtility.HtmlDecode(Html), @"__doPostBack\('([^']*)','([^']*)'\)").Cast<Match>()
                .First(m => m.Groups[1].Value.EndsWith(target) && m.Groups[2].Value == argument);
            Dictionary<string, string> form = Form(values);
            form["__EVENTTARGET"] = link.Groups[1].Value;
            form["__EVENTARGUMENT"] = argument;
            return Post(form);
        }

        /// <summary>
        /// The text of the element whose id ends with id.
        /// </summary>
        public string Text(string id)
        {
            // The closing tag must repeat the opening tag name, and the match is lazy, so a nested
            // element of the same name ends the match early; inner tags are then stripped.
            Match element = Regex.Match(Html, "<(\\w+)[^>]* id=\"[^\"]*" + Regex.Escape(id) + "\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline);
            return element.Success ? WebUtility.HtmlDecode(Regex.Replace(element.Groups[2].Value, "<[^>]*>", string.Empty)).Trim() : null;
        }

        /// <summary>
        /// The value of the form field whose name ends with field.
        /// </summary>
        public string Value(string field)
        {
            return Form().Where(f => f.Key.EndsWith("$" + field)).Select(f => f.Value).FirstOrDefault();
        }

        /// <summary>
        /// The mails that the site sent, newest last.
        /// </summary>
        public static string[] Mails()
        {
            DirectoryInfo folder = new DirectoryInfo(Path.Combine(Maildir, "new"));
            // A missing new folder gives an empty array instead of an exception; files are ordered
            // by last write time.
            return folder.Exists ? folder.GetFiles().OrderBy(f => f.LastWriteTimeUtc).Select(f => File.ReadAllText(f.FullName)).ToArray() : new string[0];
        }

        private string Read(HttpResponseMessage response)
        {
            Response = response;
            // The request message is the one that produced the response, so after redirects Url is
            // the final address.
            Url = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            return Html;
        }

        private string Post(Dictionary<string, string> form)
        {
            // An empty or relative action resolves against Url, so a postback returns to the
            // current page.
            string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]* action=\"([^\"]*)\"").Groups[1].Value);
            return Read(_client.PostAsync(new Uri(Url, action), new FormUrlEncodedContent(form)).Result);
        }

        private IEnumerable<string> Names()
        {
            // Takes every name attribute in the page, including buttons, so overrides can target
            // fields that Form left out.
            return Regex.Matches(Html, " name=\"([^\"]*)\"").Cast<Match>().Select(m => WebUtility.HtmlDecode(m.Groups[1].Value));
        }

        private Dictionary<string, string> Form(params (string Field, string Value)[] values)
        {
            var form = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input[^>]*>"))
            {
                string type = Attribute(input.Value, "type") ?? "text";
                string name = Attribute(input.Value, "name");
                bool ticked = input.Value.Contains("checked=\"checked\"");
                // Disabled inputs, submit and image buttons, and unticked boxes or radios are left
                // out, as a browser leaves them out.
                if (name != null && !input.Value.Contains("disabled=\"disabled\"") && type != "submit" && type != "image" && ((type != "checkbox" && type != "radio") || ticked))
                {
                    // A ticked box with no value attribute sends "on", the browser default.
                    form[name] = Attribute(input.Value, "value") ?? (ticked ? "on" : string.Empty);
                }
            }
            foreach (Match select in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                MatchCollection options = Regex.Matches(select.Groups[2].Value, "<option[^>]*>");
                // The first selected option wins, else the first option, as a browser treats a
                // list with nothing selected.
                Match chosen = options.Cast<Match>().FirstOrDefault(o => o.Value.Contains("selected=\"selected\"")) ?? options.Cast<Match>().FirstOrDefault();
                // A disabled select is noticed only when disabled is its first attribute.
                if (chosen != null && !select.Value.StartsWith("<select disabled"))
                {
                    form[WebUtility.HtmlDecode(select.Groups[1].Value)] = Attribute(chosen.Value, "value");
                }
            }
            foreach (Match area in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            {
                // Leading line breaks are trimmed, as a browser drops the newline that follows the
                // opening textarea tag.
                form[WebUtility.HtmlDecode(area.Groups[1].Value)] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'));
            }
            foreach (var (field, value) in values)
            {
                // Names already in the form are tried before other names on the page; with no
                // match, the key is used as given.
                string name = form.Keys.Concat(Names()).FirstOrDefault(n => n.EndsWith("$" + field)) ?? field;
                if (value == null)
                {
                    // A null value removes the field, which unticks a box.
                    form.Remove(name);
                }
                else
                {
                    form[name] = value;
                }
            }
            return form;
        }

        private static string Attribute(string element, string name)
        {
            // The attribute name must follow whitespace, so "name" does not match inside a longer
            // attribute name; it goes into the pattern unescaped.
            Match attribute = Regex.Match(element, "\\s" + name + "=\"([^\"]*)\"");
            return attribute.Success ? WebUtility.HtmlDecode(attribute.Groups[1].Value) : null;
        }
    }
}
