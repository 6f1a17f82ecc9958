/*
 * Handles sign-in, sign-out and credential issuance for people. A username and password are
 * checked against a salted hash, the login is recorded, the session and a role cache are filled,
 * and forms-authentication and optional remember-me cookies are set. A successful check stores a
 * fresh SessionGUID on the person, and that GUID is also the remember-me cookie value. GetPersonId
 * falls back to that cookie when there is no forms identity, and logout clears the GUID so the
 * cookie no longer resolves. PIN and password generation write through EmPeople and return the
 * plain value, or null when the store reports failure.
 */
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.SessionState;
using FenviTec.Common.System.String;
using FenviTec.Publisher.Common.Keys;
using FenviTec.Publisher.Common.Security;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;


namespace FenviTec.Publisher.UI.Web.Controllers
{
    /// <summary>
    /// Its only state is Message, so after a failed LoginPerson on an instance, Message on that
    /// same instance explains why.
    /// </summary>
    public class Authentication
    {
        /// <summary>
        /// Set only by AuthenticatePerson on failure: a fixed text when the hash differs, otherwise
        /// whatever message EmPeople left after the lookup.
        /// </summary>
        public string Message { get; private set; }
        /// <summary>
        /// Shared by the writer and the reader of the remember-me cookie, so both always use the
        /// same name.
        /// </summary>
        private const string RememberMeCookieName = "rememberMe";

        /// <summary>
        /// Builds a numeric PIN with one digit per configured random byte, stores it through
        /// EmPeople.SetPin, and returns the digits, or null when SetPin reports failure.
        /// </summary>
        public string GetNewPin(PeoplePerson person)
        {
            // The setting is the digit count; for example, 6 gives a six-character PIN.
            int pinByteSize = ConfigurationManager.AppSettings["Pin_generator_byte_size"].ToInt32();
            var stringBuilder = new StringBuilder();
            using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
            {
                var randomByte = new byte[1];
                for (int i = 0; i < pinByteSize; i++)
                {
                    // Bytes 252 to 255 are drawn again. Because 252 is 28 × 9, keeping 0 to 251
                    // gives every remainder from 0 to 8 exactly 28 bytes. Without the retry,
                    // remainders 0 to 3 would each get one extra byte.
                    do
                    {
                        generator.GetBytes(randomByte);
                    } while (randomByte[0] >= 252);
                    // Example: byte 200 gives 200 % 9 = 2, so the digit 2 is appended.
                    stringBuilder.Append(randomByte[0] % 9);
                }
            }
            EmPeople em = new EmPeople { Person = person };
            if (!em.SetPin(stringBuilder.ToString()))
            {
                return null;
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Generates a password, stores it through EmPeople.SetPassword, and returns the plain
        /// text, or null when storing fails.
        /// </summary>
        public string GetNewPassword(PeoplePerson person)
        {
            EmPeople em = new EmPeople(person);
            string newPassword = GenerateNewPassword();
            if (!em.SetPassword(newPassword))
            {
                return null;
            }
            return newPassword;
        }

        /// <summary>
        /// Lower-cases the seed from Security.GetSeed. AuthenticatePerson lower-cases the typed
        /// password before hashing, so a generated password still matches.
        /// </summary>
        public static string GenerateNewPassword()
        {
            return Security.GetSeed(ConfigurationManager.AppSettings["Password_generator_byte_size"].ToInt32()).ToLower();
        }

        /// <summary>
        /// Returns false, with Message set, when the credentials fail. On success it counts the
        /// login, fills the session, issues a forms cookie named by the person ID and redirects.
        /// </summary>
        public bool LoginPerson(string username, string password, bool rememberMe, string nextUrl)
        {
            PeoplePerson person = AuthenticatePerson(username, password, rememberMe);
            if (person == null)
            {
                return false;
            }
            EmPeople em = new EmPeople(person);
            em.IncrementNoTimesLoggedIn();
            UpdateSessionDetails(person);
            // A nextUrl that IsLocalUrl rejects is dropped so the redirect stays on this host. An
            // empty one then falls back to the person's DefaultURL, and finally to the
            // forms-authentication redirect URL.
            if (!string.IsNullOrEmpty(nextUrl) && !IsLocalUrl(nextUrl))
            {
                nextUrl = null;
            }
            if (string.IsNullOrEmpty(nextUrl))
            {
                nextUrl = person.DefaultURL;
                if (string.IsNullOrEmpty(nextUrl))
                {
                    nextUrl = FormsAuthentication.GetRedirectUrl( person.ID.ToString(), false );
                }
            }
            // This cookie is non-persistent whatever rememberMe says; a lasting sign-in relies on
            // the separate remember-me cookie written during authentication.
            FormsAuthentication.SetAuthCookie(person.ID.ToString(), false);
            HttpContext.Current.Response.Redirect(nextUrl);
            return true;
        }

        private static bool IsLocalUrl(string url)
        {
            // Converting backslashes first means a leading pair of backslashes, or a backslash
            // followed by a slash, is also caught by the two-slash test.
            string normalized = url.Trim().Replace('\\', '/');
            // A leading "//" is a scheme-relative URL that points at whatever host follows.
            if (normalized.StartsWith("//"))
            {
                return false;
            }
            Uri absoluteUri;
            // A path from the site's root is local: Mono would read it as an absolute file URI.
            if (!normalized.StartsWith("/") && Uri.TryCreate(normalized, UriKind.Absolute, out absoluteUri))
            {
                return (absoluteUri.Scheme == Uri.UriSchemeHttp || absoluteUri.Scheme == Uri.UriSchemeHttps)
                       && string.Equals(absoluteUri.Host, HttpContext.Current.Request.Url.Host, StringComparison.OrdinalIgnoreCase);
            }
            // Anything else counts as local, such as a relative path or a string that is not an
            // absolute URI.
            return true;
        }

        /// <summary>
        /// Reloads the person by ID and refreshes the session and role cache from that record.
        /// Returns the ID, or 0 when no person has it.
        /// </summary>
        public int UpdatePersonInfo(int personId)
        {
            EmPeople em = new EmPeople();
            PeoplePerson person = em.SelectChildById(personId);
            if (person == null)
            {
                return 0;
            }
            UpdateSessionDetails(person);
            return person.ID;
        }

        /// <summary>
        /// Clears the stored SessionGUID so a remember-me cookie holding it no longer finds this
        /// person. It then expires the forms cookie in the response, empties and abandons the
        /// session, and signs out of forms authentication. The database step runs even when there
        /// is no HTTP context.
        /// </summary>
        public void LogoutPerson(int personId)
        {
            EmPeople em = new EmPeople();
            PeoplePerson person = em.SelectChildById(personId);
            if (person != null)
            {
                person.SessionGUID = null;
                em.Update(person);
            }
            if (HttpContext.Current != null)
            {
                if (HttpContext.Current.Response != null && HttpContext.Current.Response.Cookies != null && HttpContext.Current.Response.Cookies[FormsAuthentication.FormsCookieName] != null)
                {
                    // An expiry a year in the past makes the browser delete the cookie.
                    HttpContext.Current.Response.Cookies[FormsAuthentication.FormsCookieName].Expires = DateTime.UtcNow.AddYears(-1);
                }
                // Clear drops the values at once; Abandon ends the session when the request
                // completes.
                HttpContext.Current.Session.Clear();
                HttpContext.Current.Session.Abandon();
            }
            FormsAuthentication.SignOut();
        }

        /// <summary>
        /// Prefers the authenticated forms identity and falls back to the remember-me cookie.
        /// Returns -1 when neither yields a person.
        /// </summary>
        public int GetPersonId()
        {
            int personId;
            HttpContext context = HttpContext.Current;
            if (context != null && context.User != null && context.User.Identity != null && context.User.Identity.IsAuthenticated && context.User.Identity is FormsIdentity && context.User.Identity.Name != null)
            {
                // The identity name is the person ID written by SetAuthCookie or
                // CreateAuthenticationCookie. A non-numeric name throws here.
                personId = Convert.ToInt32(context.User.Identity.Name);
            }
            else
            {
                personId = GetPersonIdFromRememberMeCookie();
            }
            return personId;
        }

        /// <summary>
        /// Finds the person whose stored SessionGUID equals the remember-me cookie value and
        /// returns that person's ID. Returns -1 when the cookie is absent, empty or matches nobody.
        /// A GUID in its default form has only hex digits and hyphens, which HtmlEncode leaves
        /// unchanged, so the encoded value still equals the stored one.
        /// </summary>
        private static int GetPersonIdFromRememberMeCookie()
        {
            int personId = -1;
            HttpContext context = HttpContext.Current;
            if (context.Request.Cookies[RememberMeCookieName] != null)
            {
                HttpCookie rememberMeCookie = context.Request.Cookies[RememberMeCookieName];
                if (rememberMeCookie != null)
                {
                    string cookieContents = context.Server.HtmlEncode(rememberMeCookie.Value);
                    if (!string.IsNullOrEmpty(cookieContents))
                    {
                        EmPeople em = new EmPeople();
                        PeoplePerson person = em.SelectPersonBySessionGuid(context.Server.HtmlEncode(cookieContents));
                        if (person != null)
                        {
                            personId = person.ID;
                        }
                    }
                }
            }
            return personId;
        }

        /// <summary>
        /// Finds the person by username, email or mobile number. It hashes Seed plus the
        /// lower-cased password and compares the result with the stored Password. On a match it
        /// records the remember-me choice, the login time and a new SessionGUID, writes the
        /// remember-me cookie if asked, and saves the person. Otherwise it returns null with
        /// Message set.
        /// </summary>
        private PeoplePerson AuthenticatePerson(string username, string password, bool rememberMe)
        {
            EmPeople em = new EmPeople();
            PeoplePerson person = em.SelectPersonByUsernameEmailMobile(username);
            if (person != null && password != null)
            {
                password = password.ToLower();
                // The seed goes first, and the algorithm name comes from Hash_Algorithm. The
                // result is a hex string, and the comparison below is exact and case-sensitive, so
                // the stored Password must be in the same form.
                var passwordToCheck = FormsAuthentication.HashPasswordForStoringInConfigFile(person.Seed + password, ConfigurationManager.AppSettings["Hash_Algorithm"]);
                if (passwordToCheck == person.Password)
                {
                    person.RememberMe = rememberMe;
                    person.LastLoginDateTime = DateTime.UtcNow;
                    // Each successful login replaces the GUID, so a remember-me cookie from an
                    // earlier login stops resolving. It must be set before CreateRememberMeCookie,
                    // which uses it as the cookie value.
                    person.SessionGUID = Guid.NewGuid().ToString();
                    if (rememberMe)
                    {
                        CreateRememberMeCookie(person);
                    }
                    // Saves the new GUID, login time and flag. Until this runs, the cookie just
                    // written refers to a GUID that is not yet stored.
                    person = UpdateLoginData(person);
                }
                else
                {
                    person = null;
                    Message = "Password does not match.";
                }
            }
            else
            {
                Message = em.Message;
            }
            return person;
        }


        /// <summary>
        /// Writes a cookie holding the SessionGUID, scoped to the RegisteredWebsite path so the
        /// browser sends it only under that path. It expires at local midnight today plus
        /// Cookie_persist_days; with 30, a login at any hour expires at the start of the day 30
        /// days ahead. A missing setting converts to 0, which puts the expiry at the start of
        /// today.
        /// </summary>
        private static void CreateRememberMeCookie(PeoplePerson person)
        {
            int cookiePersistDays = Convert.ToInt16(ConfigurationManager.AppSettings["Cookie_persist_days"]);
            var persistentExpiration = DateTime.Now.Date.AddDays(cookiePersistDays);
            var rememberMeCookie = new HttpCookie(RememberMeCookieName)
                                       {
                                           Path = person.RegisteredWebsite,
                                           Value = person.SessionGUID,
                                           Expires = persistentExpiration
                                       };
            HttpContext.Current.Response.Cookies.Add(rememberMeCookie);
        }

        /// <summary>
        /// Builds an encrypted forms ticket named by the person ID, with the Roles string as user
        /// data. Without RememberMe the ticket lasts Session_Timeout minutes and the cookie gets no
        /// expiry, so the browser drops it on close; for example, 20 minutes at 10:00 ends at
        /// 10:20. With RememberMe the ticket runs to local midnight plus Cookie_persist_days, and
        /// the cookie carries that expiry.
        /// </summary>
        public void CreateAuthenticationCookie(PeoplePerson person)
        {
            bool rememberMe = false;
            DateTime cookieExpiration;

            if (!person.RememberMe)
            {
                int sessionTimeoutMins = ConfigurationManager.AppSettings["Session_Timeout"].ToInt32();
                cookieExpiration = DateTime.Now.AddMinutes(sessionTimeoutMins);
            }
            else
            {
                int cookiePersistDays = ConfigurationManager.AppSettings["Cookie_persist_days"].ToInt32();
                cookieExpiration = DateTime.Now.Date.AddDays(cookiePersistDays);
                rememberMe = true;
            }
            // Removes any forms cookie already added to this response, so only the new one is
            // sent.
            HttpContext.Current.Response.Cookies.Remove(FormsAuthentication.FormsCookieName);
            // Loads forms settings such as FormsCookieName and FormsCookiePath from configuration
            // before they are read below.
            FormsAuthentication.Initialize();
            var ticket = new FormsAuthenticationTicket(1, //ticket version
                                                        person.ID.ToString(), //person name: the ID, as SetAuthCookie writes it
                                                        DateTime.Now, //time issued
                                                        cookieExpiration,
                                                        rememberMe,
                                                        person.Roles, //Roles
                                                        Path.Combine(FormsAuthentication.FormsCookiePath, person.RegisteredWebsite.ToLower())) //Path of Cookie
            ;
            // Turns the ticket into an encrypted string that the forms module decrypts on later
            // requests.
            var hashedTicket = FormsAuthentication.Encrypt(ticket);
            var authenticationCookie = new HttpCookie(FormsAuthentication.FormsCookieName, hashedTicket);
            if (ticket.IsPersistent)
            {
                authenticationCookie.Expires = ticket.Expiration;
            }
            HttpContext.Current.Response.Cookies.Add(authenticationCookie);
        }

        /// <summary>
        /// Copies name, surname, organisation, email, website, login count and roles into the
        /// session when one exists. It then caches the roles, split on commas, under RolesKey plus
        /// the person ID.
        /// </summary>
        private static void UpdateSessionDetails(PeoplePerson person)
        {
            HttpSessionState session = HttpContext.Current.Session;
            if (session != null)
            {
                session[SessionKeys.PersonNameKey] = person.Name;
                session[SessionKeys.PersonSurnameKey] = person.Surname;
                session[SessionKeys.OrganisationKey] = person.Organisation;
                session[SessionKeys.EmailKey] = person.Email;
                session[SessionKeys.WebsiteKey] = person.RegisteredWebsite;
                session[SessionKeys.NoTimesLoggedInKey] = person.NoTimesLoggedIn;
                session[SessionKeys.RolesKey] = person.Roles;
            }
            string rolesKey = SessionKeys.RolesKey + person.ID;
            var cache = HttpContext.Current.Cache;
            // The entry has a one-hour sliding expiry and no absolute one. For example, ID 42 with
            // Roles "admin,editor" caches ["admin", "editor"] under RolesKey followed by 42.
            // Cache.Add keeps an existing entry with the same key rather than replacing it.
            cache.Add(rolesKey, person.Roles.Split(','), null, DateTime.MaxValue, TimeSpan.FromHours(1), CacheItemPriority.Normal, null);
        }

        /// <summary>
        /// Saves the person through EmPeople.Update and returns the same instance.
        /// </summary>
        private static PeoplePerson UpdateLoginData(PeoplePerson person)
        {
            EmPeople em = new EmPeople();
            em.Update(person);
            return person;
        }
    }
}
