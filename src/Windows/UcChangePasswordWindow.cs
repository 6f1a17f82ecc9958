/*
 * Handles the change-password form. It checks that the two new passwords match, finds the
 * signed-in person, and asks the people manager to replace the old password with the new one. The
 * outcome is left in CurrentFormState and ErrorContent for the base form.
 */
namespace FenviTec.Publisher.UI.Web.Windows
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using Controllers;
    using Data.Entities;
    using Data.Managers;

    public class UcChangePasswordWindow : UcFormWindow
    {
        #region Event Handlers

        public override void SubmitClick(object sender, EventArgs e)
        {
            // The state starts as error and turns to saved only when the change succeeds. An
            // invalid page returns here without reaching the base handler.
            CurrentFormState = "error";
            if (!UcPage.IsValid)
            {
                return;
            }
            // All three values are HTML-encoded the same way, so the match test compares encoded
            // strings.
            string oldPass = HttpContext.Current.Server.HtmlEncode(OldPasswordField.Text);
            string pass = HttpContext.Current.Server.HtmlEncode(PasswordField.Text);
            string confirmPass = HttpContext.Current.Server.HtmlEncode(ConfirmPassField.Text);
            if (pass == confirmPass)
            {
                var auth = new Authentication();
                int personId = auth.GetPersonId();
                if (personId > 0)
                {
                    var people = new EmPeople();
                    PeoplePerson person = people.SelectChildById(personId);
                    if (person.ID > 0)
                    {
                        if (people.SetPasswordCheckOld(oldPass, pass))
                        {
                            CurrentFormState = "saved";
                        }
                        // The manager's message is shown whether or not the change succeeded.
                        ErrorContent = people.Message;
                    }
                }
            }
            else
            {
                ErrorContent = "New passwords do not match.";
            }

            base.SubmitClick(sender, e);
        }

        #endregion

        #region Properties

        public TextBox OldPasswordField { get; set; }

        public TextBox PasswordField { get; set; }

        public TextBox ConfirmPassField { get; set; }

        #endregion
    }
}
