/*
 * Runs the login form. On load it prefills the username of a person who asked to be remembered,
 * and on submit it signs the person in through Authentication and records the result in
 * CurrentFormState.
 */
namespace FenviTec.Publisher.UI.Web.Windows
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using Controllers;
    using Data.Entities;
    using Data.Managers;

    public class UcLoginWindow : UcFormWindow
    {
        #region Event Handlers

        public override void OnLoad(object sender, EventArgs e)
        {
            // Load runs before the postback click handler, so this blank state is what a plain
            // view shows, and SubmitClick overrides it on submit.
            CurrentFormState = "blank";
            var auth = new Authentication();
            FillOutForm(auth.GetPersonId());
            base.OnLoad(sender, e);
        }

        public override void SubmitClick(object sender, EventArgs e)
        {
            CurrentFormState = "error";
            // With no page set, the handler skips the login and passes the error state to the
            // base.
            if (UcPage != null)
            {
                if (!UcPage.IsValid)
                {
                    return;
                }
                HttpServerUtility server = HttpContext.Current.Server;
                string username = server.HtmlEncode(UsernameField.Text);
                string pass = server.HtmlEncode(PasswordField.Text);
                // A form without the remember-me box logs in as not remembered.
                bool rememberMe = RememberMeField != null ? RememberMeField.Checked : false;
                var auth = new Authentication();
                if (auth.LoginPerson(username, pass, rememberMe, null))
                {
                    CurrentFormState = "saved";
                }
            }

            base.SubmitClick(sender, e);
        }

        private void FillOutForm(int personId)
        {
            // Prefills only for a positive ID of an existing person whose RememberMe flag is set.
            // The stored username is HTML-decoded for display.
            if (personId <= 0)
            {
                return;
            }
            var people = new EmPeople();
            PeoplePerson person = people.SelectChildById(personId);
            if (person == null)
            {
                return;
            }
            if (!person.RememberMe)
            {
                return;
            }
            UsernameField.Text = HttpContext.Current.Server.HtmlDecode(person.Username);
            if (RememberMeField != null)
            {
                RememberMeField.Checked = person.RememberMe;
            }
        }

        #endregion

        #region Properties

        public TextBox UsernameField { get; set; }

        public TextBox PasswordField { get; set; }

        public CheckBox RememberMeField { get; set; }

        #endregion
    }
}
