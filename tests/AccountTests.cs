/*
 * Drives the account pages end to end through SiteClient, checking both the rendered HTML and the
 * People table through Helpers.Sql. Each test uses its own person, either registered under a fresh
 * GUID-based name or returned by Helpers.AddPerson, whose record the tests expect to be Ms Pat,
 * born 17/05/1990. Mails are read back with SiteClient.Mails and checked for recipient and
 * content.
 */
using System;
using System.Linq;
using Xunit;

namespace FenviTec.Publisher.UI.Web.Tests
{
    /// <summary>
    /// The account pages and Authentication's public calls.
    /// </summary>
    public class AccountTests
    {
        /// <summary>
        /// Builds the registration form's fields for a valid sign-up, with the name Reg Istrant,
        /// the e-mail username@localhost and matching passwords, and lets a test override or blank
        /// any of them.
        /// </summary>
        private static (string, string)[] Registration(string username, string captcha, params (string, string)[] changes)
        {
            var fields = new[]
            {
                ("NameField", "Reg"), ("SurnameField", "Istrant"), ("EmailField", username + "@localhost"), ("UsernameField", username),
                ("DobDayField", "17"), ("DobMonthField", "05"), ("DobYearField", "1990"), ("PassField", "secret1"), ("ConfirmPassField", "secret1"),
                ("AcceptTandCField", "on"), ("AcceptPpField", "on"), ("CaptchaField", captcha)
            };
            // Defaults named in changes are dropped and the changes are appended at the end, so
            // ("NameField", "") gives the eleven other defaults followed by an empty NameField. A
            // name listed twice in changes is sent twice.
            return fields.Where(f => !changes.Any(c => c.Item1 == f.Item1)).Concat(changes).ToArray();
        }

        private static long Count(string username)
        {
            // Counts the People rows with this username; a refused registration must leave the
            // count at 0.
            return (long)Helpers.Sql("SELECT COUNT(*) FROM People WHERE Username = @0", username);
        }

        [Fact]
        public void RegisterStoresMailsAndSignsInTheNewPerson()
        {
            var site = new SiteClient();
            site.Get("Account/Register.aspx");
            // The answer is taken from the captcha sound fetched by the same client right after
            // the registration page, then sent back as CaptchaField.
            string captcha = Helpers.HearCaptcha(site.GetBytes("CaptchaSound.aspx"));
            // A GUID slice gives an 11-character name that is unlikely to clash with rows from
            // earlier runs, which nothing here deletes.
            string username = "r" + Guid.NewGuid().ToString("N").Substring(0, 10);

            site.Submit("SubmitButton", Registration(username, captcha));

            // A successful registration lands on the profile page already signed in, showing the
            // new user name.
            Assert.Equal("/Account/Profile.aspx", site.Url.AbsolutePath);
            Assert.Equal(username, site.Value("UsernameField"));
            // The person is stored inactive with the User role, and the three date-of-birth fields
            // become a single date that reads back as 17/05/1990.
            Assert.Equal("0|User|17/05/1990", Helpers.Sql("SELECT Active || '|' || Roles || '|' || strftime('%d/%m/%Y', DateOfBirthDateTime) FROM People WHERE Username = @0", username));
            string[] mails = SiteClient.Mails();
            // Two mails go out: a welcome to the new person, addressed by name and surname, and a
            // notice to the site's admin address naming the new e-mail.
            Assert.Contains(mails, m => m.Contains("To: " + username + "@localhost") && m.Contains("Subject: Welcome to publisher.localhost") && m.Contains("Dear Reg Istrant"));
            Assert.Contains(mails, m => m.Contains("To: admin@publisher.localhost") && m.Contains("Email Address: " + username + "@localhost"));
        }

        [Fact]
        public void RegisterShowsTheCaptchaAndRefusesMistakes()
        {
            var site = new SiteClient();
            site.Get("Account/Register.aspx");
            // The pattern pins the exact captcha link and image markup; if it stops matching,
            // Groups[1].Value is empty and the sound comparison below fails.
            string soundUrl = System.Text.RegularExpressions.Regex.Match(site.Html, "<a href=\"(/Assets/sounds/[A-Za-z0-9]+\\.wav)\"><img src=\"/CaptchaImage.aspx\\?a=255&amp;r=20&amp;g=40&amp;b=120&amp;aBk=255&amp;rBk=250&amp;gBk=250&amp;bBk=240&amp;width=180&amp;height=50&amp;relativefontsize=0.6\"").Groups[1].Value;
            // The sound page streams the WAV, so only its header's lengths differ from the file's.
            Assert.Equal(site.GetBytes("CaptchaSound.aspx").Skip(44), new SiteClient().GetBytes(soundUrl).Skip(44));
            string username = "r" + Guid.NewGuid().ToString("N").Substring(0, 10);

            // A wrong captcha on its own blocks the sign-up and shows its own message.
            site.Submit("SubmitButton", Registration(username, "WRONG123"));
            Assert.Contains("Type the characters shown.", site.Html);

            // Several faults at once are all reported: the empty name and the mismatched password
            // each get a message.
            site.Submit("SubmitButton", Registration(username, "WRONG123", ("NameField", ""), ("ConfirmPassField", "secret2")));
            Assert.Contains("Enter your name.", site.Html);
            Assert.Contains("The passwords differ.", site.Html);
            // Neither refused attempt stored a person.
            Assert.Equal(0, Count(username));
        }

        [Fact]
        public void ProfileShowsAndUpdatesTheSignedInPerson()
        {
            string username = Helpers.AddPerson("secret1");
            SiteClient site = Helpers.SignIn(username, "secret1");

            site.Get("Account/Profile.aspx");
            Assert.Equal(new[] { "Ms", "Pat", username, "17", "05", "1990" },
                new[] { site.Value("TitleField"), site.Value("NameField"), site.Value("UsernameField"), site.Value("DobDayField"), site.Value("DobMonthField"), site.Value("DobYearField") });
            // The profile form renders without password or captcha fields, so saving it cannot
            // change the password, as the sign-in below confirms.
            Assert.DoesNotContain("PassField", site.Html);
            Assert.DoesNotContain("CaptchaField", site.Html);

            site.Submit("SubmitButton", ("SurnameField", "O'Changed"), ("TitleField", "Dr"));

            Assert.Equal("Your details are saved.", site.Text("SavedContentLabel"));
            // The surname is stored HTML-encoded, with its apostrophe as &#39;, yet the form shows
            // it decoded.
            Assert.Equal("Dr O&#39;Changed", Helpers.Sql("SELECT Title || ' ' || Surname FROM People WHERE Username = @0", username));
            site.Get("Account/Profile.aspx");
            Assert.Equal("O'Changed", site.Value("SurnameField"));
            Assert.Equal("/Default.aspx", Helpers.SignIn(username, "secret1").Url.AbsolutePath);
        }

        [Fact]
        public void SignInChecksThePasswordAndRemembersTheUser()
        {
            string username = Helpers.AddPerson("secret1");

            SiteClient wrong = Helpers.SignIn(username, "secret2");
            Assert.Equal("The user name or password is wrong.", wrong.Text("ErrorContentLabel"));

            SiteClient site = Helpers.SignIn(username, "secret1", rememberMe: true);
            Assert.Equal("/Default.aspx", site.Url.AbsolutePath);
            // Concatenating '' turns the count into text so it compares with "2"; the count stands
            // at 2 after the one wrong and one right attempt above.
            Assert.Equal("2", Helpers.Sql("SELECT NoTimesLoggedIn || '' FROM People WHERE Username = @0", username));

            var later = new SiteClient();
            // Only the rememberMe cookie moves to a fresh client, so no session is shared, yet the
            // login page still fills in the user name.
            later.Cookies.Add(site.Cookies.GetCookies(SiteClient.Root)["rememberMe"]);
            later.Get("Account/Login.aspx");
            Assert.Equal(username, later.Value("UsernameField"));
        }

        [Fact]
        public void SignOutEndsTheSession()
        {
            SiteClient site = Helpers.SignIn(Helpers.AddPerson("secret1", "Admin"), "secret1");
            // Helpers.AddPerson with "Admin" gives a person who can open the admin pages before
            // signing out.
            site.Get("Admin/People.aspx");
            Assert.Equal("/Admin/People.aspx", site.Url.AbsolutePath);

            site.Get("Account/Logout.aspx");
            site.Submit("SubmitButton");
            Assert.Equal("You are signed out.", site.Text("SavedContentLabel"));

            // After sign-out, both an account page and an admin page send the client to the login
            // page.
            site.Get("Account/Address.aspx");
            Assert.Equal("/Account/Login.aspx", site.Url.AbsolutePath);
            site.Get("Admin/People.aspx");
            Assert.Equal("/Account/Login.aspx", site.Url.AbsolutePath);
        }

        [Fact]
        public void ChangePasswordChecksBothPasswords()
        {
            string username = Helpers.AddPerson("secret1");
            SiteClient site = Helpers.SignIn(username, "secret1");
            site.Get("Account/ChangePassword.aspx");

            // Mismatched new passwords are reported even though the old password is right.
            site.Submit("SubmitButton", ("OldPasswordField", "secret1"), ("PasswordField", "Better2"), ("ConfirmPassField", "better3"));
            Assert.Equal("New passwords do not match.", site.Text("ErrorContentLabel"));

            // A wrong old password is reported once the new ones match.
            site.Submit("SubmitButton", ("OldPasswordField", "secret9"), ("PasswordField", "Better2"), ("ConfirmPassField", "Better2"));
            Assert.Equal("The old password does not match.", site.Text("ErrorContentLabel"));

            site.Submit("SubmitButton", ("OldPasswordField", "secret1"), ("PasswordField", "Better2"), ("ConfirmPassField", "Better2"));
            Assert.Equal("Your password is changed.", site.Text("SavedContentLabel"));
            Assert.Equal("/Default.aspx", Helpers.SignIn(username, "Better2").Url.AbsolutePath);
            // The old password no longer signs in; a failed sign-in leaves the client on the login
            // page.
            Assert.Equal("/Account/Login.aspx", Helpers.SignIn(username, "secret1").Url.AbsolutePath);
        }

        [Fact]
        public void NewPasswordIsStoredAndMailed()
        {
            string username = Helpers.AddPerson("secret1");
            var site = new SiteClient();
            site.Get("Account/NewPassword.aspx");

            // Prefixing a known name gives one that matches no person.
            site.Submit("SubmitButton", ("UsernameField", "nobody-" + username));
            Assert.Equal("That user name, e-mail or mobile number is not known.", site.Text("ErrorContentLabel"));

            site.Submit("SubmitButton", ("UsernameField", username));
            Assert.StartsWith("A new password is on its way to your e-mail.", site.Text("SavedContentLabel"));
            // The page also sends a REFRESH header that returns to the login page after 5 seconds.
            Assert.Equal("5;URL=/Account/Login.aspx", site.Response.Headers.GetValues("REFRESH").Single());
            string mail = SiteClient.Mails().Last(m => m.Contains("To: " + username + "@localhost"));
            // The new password is read with \w+, so only its run of word characters counts; it
            // signs in, and the old password no longer does.
            string password = System.Text.RegularExpressions.Regex.Match(mail, "Your new password is: (\\w+)").Groups[1].Value;
            Assert.Equal("/Default.aspx", Helpers.SignIn(username, password).Url.AbsolutePath);
            Assert.Equal("/Account/Login.aspx", Helpers.SignIn(username, "secret1").Url.AbsolutePath);

            // A stored text takes the new password where it names {Password}.
            Helpers.Sql("INSERT OR REPLACE INTO UserMessages (MessageKey, Message) VALUES ('NewPasswordEmailText', 'Dear {Person.Name}. Your new password is: {Password}')");
            site.Get("Account/NewPassword.aspx");
            site.Submit("SubmitButton", ("UsernameField", username));
            mail = SiteClient.Mails().Last(m => m.Contains("To: " + username + "@localhost"));
            // Person.Name is filled with the stored first name, Pat.
            Assert.Contains("Dear Pat. Your new password is: ", mail);
            password = System.Text.RegularExpressions.Regex.Match(mail, "Your new password is: (\\w+)").Groups[1].Value;
            Assert.Equal("/Default.aspx", Helpers.SignIn(username, password).Url.AbsolutePath);
        }

        [Fact]
        public void AddressIsFilledAndSaved()
        {
            string username = Helpers.AddPerson("secret1");
            SiteClient site = Helpers.SignIn(username, "secret1");
            site.Get("Account/Address.aspx");
            Assert.Contains("value=\"Save changes\"", site.Html);

            // The ampersand checks how special characters are stored and shown.
            site.Submit("SubmitButton", ("Address1Field", "1 Mill & Co"), ("CityField", "Leeds"), ("PostalCodeField", "LS1 1AA"));
            Assert.Equal("Your address is saved.", site.Text("SavedContentLabel"));

            site.Get("Account/Address.aspx");
            Assert.Equal(new[] { "1 Mill & Co", "Leeds", "LS1 1AA" }, new[] { site.Value("Address1Field"), site.Value("CityField"), site.Value("PostalCodeField") });
            // Saving the shown value again still stores &amp; once, not &amp;amp;, so the form
            // shows decoded text and each save encodes it a single time.
            site.Submit("SubmitButton");
            Assert.Equal("1 Mill &amp; Co", Helpers.Sql("SELECT Address1 FROM People WHERE Username = @0", username));

            // A person whose record is gone saves nothing.
            Helpers.Sql("DELETE FROM People WHERE Username = @0", username);
            site.Submit("SubmitButton");
            Assert.Equal("Your address could not be saved.", site.Text("ErrorContentLabel"));
        }

        [Fact]
        public void BankDetailsAreSavedThenGoOnToTheNextPage()
        {
            string username = Helpers.AddPerson("secret1");
            SiteClient site = Helpers.SignIn(username, "secret1");
            site.Get("Account/BankDetails.aspx");

            site.Submit("SubmitButton", ("BankNameField", "Big & Co"), ("SortCodeField", "12-34-56"), ("AccountNoField", "12345678"));

            // A successful save shows the address form next, as its legend reads Address.
            Assert.Equal("Address", site.Text("FormTitleLegend"));
            // The bank name is stored HTML-encoded, and saving bank details leaves the person
            // inactive.
            Assert.Equal("Big &amp; Co|12-34-56|12345678|0", Helpers.Sql("SELECT BankName || '|' || BankSortCode || '|' || BankAccountNo || '|' || Active FROM People WHERE Username = @0", username));
            site.Get("Account/BankDetails.aspx");
            Assert.Equal("Big & Co", site.Value("BankNameField"));

            // A person whose record is gone saves nothing.
            Helpers.Sql("DELETE FROM People WHERE Username = @0", username);
            site.Submit("SubmitButton");
            Assert.Equal("Your bank details could not be saved.", site.Text("ErrorContentLabel"));
        }
    }
}
