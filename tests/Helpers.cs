using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using FenviTec.Common.UI.Security;
using Mono.Data.Sqlite;

namespace FenviTec.Publisher.UI.Web.Tests
{
    public static class Helpers
    {
        private const string Characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        private const int WavHeader = 44;

        /// <summary>
        /// Works out the captcha from its sound, as a listener would: the captcha speaks the same
        /// text the same way, with a pause after each character, so each right character makes
        /// a longer start match the site's WAV.
        /// </summary>
        public static string HearCaptcha(byte[] sound)
        {
            char[] answer = new string('A', 8).ToCharArray();
            for (int i = 0; i < answer.Length; i++)
            {
                answer[i] = Characters.OrderByDescending(c =>
                {
                    answer[i] = c;
                    byte[] spoken = Speak(new string(answer));
                    int same = WavHeader;
                    while (same < spoken.Length && same < sound.Length && spoken[same] == sound[same])
                    {
                        same++;
                    }
                    return same;
                }).First();
            }
            return new string(answer);
        }

        private static byte[] Speak(string text)
        {
            return ((MemoryStream)new Captcha(text).SoundStream).ToArray();
        }

        /// <summary>
        /// Runs SQL on the running site's database and returns the first value.
        /// </summary>
        public static object Sql(string sql, params object[] values)
        {
            using (var connection = new SqliteConnection("Data Source=" + SiteClient.DatabaseFile))
            using (var command = new SqliteCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@" + i, values[i]);
                }
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Stores a new, active person who has signed in before, with a user name unique to this
        /// run; returns the user name.
        /// </summary>
        public static string AddPerson(string password, string roles = "User")
        {
            string username = "p" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string seed = Guid.NewGuid().ToString("N");
            Sql("INSERT INTO People (Title, Name, Surname, Email, Username, Password, Seed, Active, Roles, RegisteredWebsite, RegisteredDateTime, NoTimesLoggedIn, DateOfBirthDateTime) " +
                "VALUES ('Ms', 'Pat', @0, @1, @0, @2, @3, 1, @4, '/', '2026-02-03 00:00:00', 1, '1990-05-17 00:00:00')",
                username, username + "@localhost", Sha1(seed + password), seed, roles);
            return username;
        }

        /// <summary>
        /// The password hash that the site stores (Hash_Algorithm SHA1), made without System.Web,
        /// whose settings would replace the tests' own.
        /// </summary>
        private static string Sha1(string text)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                return string.Concat(sha1.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("X2")));
            }
        }

        /// <summary>
        /// Opens the grid and pages on until the text shows.
        /// </summary>
        public static bool GridShows(this SiteClient site, string grid, string text)
        {
            site.Get("Admin/" + grid + ".aspx");
            return site.PagesOnTo(text);
        }

        /// <summary>
        /// Pages on from the grid's first page until the text shows.
        /// </summary>
        public static bool PagesOnTo(this SiteClient site, string text)
        {
            for (int page = 2; !site.Html.Contains(text) && site.Html.Contains("Page$" + page + "&#39;"); page++)
            {
                site.PostBack("GvControl", "Page$" + page);
            }
            return site.Html.Contains(text);
        }

        public static SiteClient SignIn(string username, string password, bool rememberMe = false)
        {
            var site = new SiteClient();
            site.Get("Account/Login.aspx");
            site.Submit("SubmitButton", ("UsernameField", username), ("PasswordField", password), ("RememberMeField", rememberMe ? "on" : null));
            return site;
        }
    }
}
