/*
 * Password reset form. On a valid submit it finds the person by username, email or mobile and asks
 * Authentication for a new password. It emails that password with personalised subject and body
 * messages, falling back to built-in text. Success sets the form to "saved", and when
 * NewPassword_Redirect is set it adds a timed refresh to NextUrl. Any other outcome leaves the
 * "error" state, and SetFormState applies the result.
 */
using System;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;
using FenviTec.Publisher.UI.Web.Controllers;

namespace FenviTec.Publisher.UI.Web.Windows
{
    public class UcNewPasswordWindow : UcFormWindow
    {
        /// <summary>
        /// Created in the constructor, it supplies the subject, plain body and HTML body messages.
        /// </summary>
        private readonly EmUserMessages _messageEntityManager;
        public TextBox UsernameField { set; get; }

        public UcNewPasswordWindow()
        {
            _messageEntityManager = new EmUserMessages();
        }

        public override void SubmitClick(object sender, EventArgs e)
        {
            // Starting in "error" means every path that does not reach "saved" reports an error;
            // an invalid page returns before SetFormState.
            CurrentFormState = "error";

            if (!UcPage.IsValid)
            {
                return;
            }

            var personManager = new EmPeople();
            // The lookup receives the HTML-encoded input, so "a&b" is searched as "a&amp;b".
            var username = HttpContext.Current.Server.HtmlEncode(UsernameField.Text);

            var person = personManager.SelectPersonByUsernameEmailMobile(username);

            var authentication = new Authentication();

            // An unknown user gets no password and no email, and the state stays "error".
            if (person != null && person.ID > 0)
            {
                var password = authentication.GetNewPassword(person);

                if (!string.IsNullOrEmpty(password) && SendNewPassword(person, password))
                {
                    CurrentFormState = "saved";

                    var redirectSeconds = ConfigurationManager.AppSettings["NewPassword_Redirect"];

                    // Display that we are redirecting the user
                    if (!string.IsNullOrEmpty(redirectSeconds))
                    {
                        var redirectInfo = new StringBuilder();

                        redirectInfo.AppendFormat("<p />You will be redirected in {0} seconds.", redirectSeconds);

                        SavedContent += redirectInfo.ToString();

                        // A setting of "5" with NextUrl "x" gives the header value "5;URL=x".
                        var redirect = string.Format("{0};URL={1}",
                                                     redirectSeconds,
                                                     NextUrl);

                        HttpContext.Current.Response.AddHeader("REFRESH", redirect);
                    }
                }
            }

            SetFormState();
        }

        /// <summary>
        /// Builds and sends the new-password email. It returns Email.Send's result, and on failure
        /// copies the email's error into ErrorContent for display.
        /// </summary>
        private bool SendNewPassword(PeoplePerson person, string password)
        {
            var domainName = ConfigurationManager.AppSettings["Domain_Name"];

            // * Send email 
            var subject = _messageEntityManager.SelectPersonalisedMessageByKey("NewPasswordEmailSubject", person);

            // * Default subject if none is available.
            if (string.IsNullOrEmpty(subject))
            {
                subject = "New password for " + domainName;
            }

            var bodyText = _messageEntityManager.SelectPersonalisedMessageByKey("NewPasswordEmailText", person);

            if (string.IsNullOrEmpty(bodyText))
            {
                bodyText = GetDefaultNewPasswordEmail(person, password);
            }

            // Stored messages may contain {Password}; the default body already has it replaced, so
            // this changes nothing there.
            bodyText = bodyText.Replace("{Password}", password);

            var email = new Email(null, person.Email, subject, bodyText, GetHtmlNewPasswordEmail(person, password));

            if (email.Send())
            {
                return true;
            }

            ErrorContent = email.Error;

            return false;
        }

        /// <summary>
        /// Returns the personalised HTML template with {Password} filled in. An empty or null
        /// template is returned unchanged.
        /// </summary>
        private string GetHtmlNewPasswordEmail(PeoplePerson person, string password)
        {
            // * Fields to replace in email
            var htmlBody = _messageEntityManager.SelectPersonalisedTemplateMessageByKey("NewPasswordEmailHTML", person);

            if (!string.IsNullOrEmpty(htmlBody))
            {
                htmlBody = htmlBody.Replace("{Password}", password);
            }

            return htmlBody;
        }

        /// <summary>
        /// Builds the fallback plain-text body, then fills in the person's name, surname, password
        /// and the Domain_Name setting.
        /// </summary>
        private static string GetDefaultNewPasswordEmail(PeoplePerson person, string password)
        {
            var domainName = ConfigurationManager.AppSettings["Domain_Name"];

            var emailMessage = new StringBuilder();

            emailMessage.AppendLine("Dear {Person.Name} {Person.Surname},").AppendLine();

            emailMessage.AppendLine("A new password was requested for your account. If you did not request it then please contact us immediately.").AppendLine();

            emailMessage.AppendLine("Your new password is: {Password}").AppendLine();

            emailMessage.AppendLine("Thank you for using our site.").AppendLine();
            emailMessage.AppendLine("Kind Regards,").AppendLine();
            emailMessage.AppendLine("The {Website.Name} team.");

            emailMessage.Replace("{Person.Name}", person.Name);
            emailMessage.Replace("{Person.Surname}", person.Surname);

            emailMessage.Replace("{Password}", password);
            emailMessage.Replace("{Website.Name}", domainName);

            return emailMessage.ToString();

        }

    }
}
