/*
 * Logout form: on submit it logs out the current person, marks the form "saved" and then runs the
 * base submit handling.
 */
using System;
using System.Web.UI.WebControls;

using FenviTec.Publisher.UI.Web.Controllers;

namespace FenviTec.Publisher.UI.Web.Windows
{
    public class UcLogoutWindow : UcFormWindow
    {
        public override void SubmitClick(object sender, EventArgs e)
        {
            var authentication = new Authentication();

            authentication.LogoutPerson(authentication.GetPersonId());

            CurrentFormState = "saved";

            base.SubmitClick(sender, e);
        }
    }
}
