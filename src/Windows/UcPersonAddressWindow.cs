/*
 * Lets the signed-in person view and save their postal address and phone number. On the first,
 * non-postback request, OnLoad fills the form from the stored record and switches to "edit" only
 * after the person has logged in at least once; otherwise the form is "blank". SubmitClick
 * HTML-encodes every field, updates the existing record and refreshes the authentication info. It
 * sets "saved" or shows the manager's message. FillOutForm decodes the same fields for display.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

using FenviTec.Publisher.Data.Managers;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.UI.Web.Controllers;

namespace FenviTec.Publisher.UI.Web.Windows
{
    #region Person Address Window
    public class UcPersonAddressWindow : UcFormWindow
    {
        #region Private Fields

        /// <summary>
        /// Both are created in the constructor and shared by load, submit and form filling.
        /// </summary>
        private readonly EmPeople _personManager;
        private readonly Authentication _authentication;
        #endregion

        #region Public Properties

        public TextBox Address1Field { get; set; }
        public TextBox Address2Field { get; set; }
        public TextBox Address3Field { get; set; }
        public TextBox CityField { get; set; }
        public TextBox RegionField { get; set; }
        public TextBox PostalCodeField { get; set; }
        public TextBox TelNoField { get; set; }

        #endregion

        #region Public Methods

        public UcPersonAddressWindow()
        {
            _authentication = new Authentication();
            _personManager = new EmPeople();
        }

        #endregion

        #region Page Events

        public override void OnLoad(object sender, EventArgs e)
        {
            // Postbacks keep "blank" from here until SubmitClick sets a state.
            CurrentFormState = "blank";

            if (!UcPage.IsPostBack)
            {
                var personId = _authentication.GetPersonId();

                if (personId > 0)
                {
                    var person = _personManager.SelectPersonById(personId);

                    if (person != null && person.NoTimesLoggedIn > 0)
                    {
                        FillOutForm(personId);
                        CurrentFormState = "edit";
                    }
                }
            }
            base.OnLoad(sender, e);
        }

        public override void SubmitClick(object sender, EventArgs e)
        {
            // An invalid page returns here, so base.SubmitClick is not called on that path.
            CurrentFormState = "error";

            if (!UcPage.IsValid)
            {
                return;
            }

            // With no signed-in person (ID 0 or less), nothing is saved and the state stays
            // "error".
            var personId = _authentication.GetPersonId();


            if (personId > 0)
            {
                // With no stored record, person.ID stays 0 and nothing is saved.
                var person = _personManager.SelectChildById(personId) ?? new PeoplePerson();

                person.Address1 = HttpContext.Current.Server.HtmlEncode(Address1Field.Text);
                person.Address2 = HttpContext.Current.Server.HtmlEncode(Address2Field.Text);
                person.Address3 = HttpContext.Current.Server.HtmlEncode(Address3Field.Text);
                person.City = HttpContext.Current.Server.HtmlEncode(CityField.Text);
                person.Region = HttpContext.Current.Server.HtmlEncode(RegionField.Text);
                person.PostalCode = HttpContext.Current.Server.HtmlEncode(PostalCodeField.Text);
                person.TelNo = HttpContext.Current.Server.HtmlEncode(TelNoField.Text);


                if (person.ID > 0)
                {
                    // Update returns the record ID; a value of 0 or less marks a failed save, and
                    // the manager's Message is shown.
                    person.ID = _personManager.Update(person);

                    if (person.ID > 0)
                    {
                        // The value returned here replaces person.ID but is not read again.
                        person.ID = _authentication.UpdatePersonInfo(person.ID);
                        CurrentFormState = "saved";
                    }
                    else
                    {
                        ErrorContent = _personManager.Message;
                    }
                }
            }

            // This runs for every valid submit, saved or not.
            base.SubmitClick(sender, e);
        }




        #endregion

        #region Private Methods

        private void FillOutForm(int personId)
        {
            var person = _personManager.SelectChildById(personId);

            if (person == null)
            {
                return;
            }

            // Values are stored HTML-encoded, as SubmitClick saves them.
            HttpServerUtility server = HttpContext.Current.Server;
            Address1Field.Text = server.HtmlDecode(person.Address1);
            Address2Field.Text = server.HtmlDecode(person.Address2);
            Address3Field.Text = server.HtmlDecode(person.Address3);
            CityField.Text = server.HtmlDecode(person.City);
            RegionField.Text = server.HtmlDecode(person.Region);
            PostalCodeField.Text = server.HtmlDecode(person.PostalCode);
            TelNoField.Text = server.HtmlDecode(person.TelNo);

            if (SubmitButton != null)
            {
                // After exactly one login the button shows the blank-form text; after two or more
                // it shows the edit text.
                SubmitButtonText = person.NoTimesLoggedIn > 1 ?
                    SubmitButtonEditText : SubmitButtonBlankText;
            }
        }


        #endregion

    }
    #endregion
}
