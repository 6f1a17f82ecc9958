/*
 * Lets the signed-in person view and save their bank name, address, sort code and account number.
 * OnLoad fills the form and picks "edit" or "blank" in the same way as the address window.
 * SubmitClick HTML-encodes every field, and each save also marks the person inactive with a UTC
 * change time and clears DirectDebitSetup. After a successful update it refreshes authentication
 * info and sets "saved". When NextUrl is set it transfers there; otherwise it reports the
 * manager's message on failure.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

using FenviTec.Publisher.Data.Managers;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.UI.Web.Controllers;

namespace FenviTec.Publisher.UI.Web.Windows
{
    #region Person Bank Details Window
    public class UcPersonBankDetailsWindow : UcFormWindow
    {
        #region Private Fields

        /// <summary>
        /// Both are created in the constructor and shared by load, submit and form filling.
        /// </summary>
        private readonly EmPeople _personManager;
        private readonly Authentication _authentication;

        #endregion

        #region Public Properties

        public TextBox BankNameField { get; set; }
        public TextBox Address1Field { get; set; }
        public TextBox Address2Field { get; set; }
        public TextBox Address3Field { get; set; }
        public TextBox CityField { get; set; }
        public TextBox RegionField { get; set; }
        public TextBox PostalCodeField { get; set; }
        public TextBox SortCodeField { get; set; }
        public TextBox AccountNoField { get; set; }

        #endregion

        #region Public Methods

        public UcPersonBankDetailsWindow()
        {
            _authentication = new Authentication();
            _personManager = new EmPeople();
        }

        #endregion

        #region Page Events

        public override void OnLoad(object sender, EventArgs e)
        {
            // Postbacks keep "blank" until SubmitClick sets a state.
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
            // An invalid page returns before base.SubmitClick.
            CurrentFormState = "error";

            if (!UcPage.IsValid)
            {
                return;
            }

            var personId = _authentication.GetPersonId();

            // With no signed-in person, nothing is saved and the state stays "error".
            if (personId > 0)
            {
                // With no stored record, person.ID stays 0 and nothing is saved.
                var person = _personManager.SelectChildById(personId) ?? new PeoplePerson();

                person.BankName = HttpContext.Current.Server.HtmlEncode(BankNameField.Text);
                person.BankAddress1 = HttpContext.Current.Server.HtmlEncode(Address1Field.Text);
                person.BankAddress2 = HttpContext.Current.Server.HtmlEncode(Address2Field.Text);
                person.BankAddress3 = HttpContext.Current.Server.HtmlEncode(Address3Field.Text);
                person.BankCity = HttpContext.Current.Server.HtmlEncode(CityField.Text);
                person.BankRegion = HttpContext.Current.Server.HtmlEncode(RegionField.Text);
                person.BankPostalCode = HttpContext.Current.Server.HtmlEncode(PostalCodeField.Text);
                person.BankSortCode = HttpContext.Current.Server.HtmlEncode(SortCodeField.Text);
                person.BankAccountNo = HttpContext.Current.Server.HtmlEncode(AccountNoField.Text);
                // Every save of bank details deactivates the person, stamps the change in UTC and
                // clears the direct debit flag, whatever they were before.
                person.Active = false;
                person.ActiveChangeDateTime = DateTime.UtcNow;
                person.DirectDebitSetup = false;

                if (person.ID > 0)
                {
                    // A returned ID of 0 or less marks a failed save, and the manager's message is
                    // shown.
                    person.ID = _personManager.Update(person);

                    if (person.ID > 0)
                    {
                        // "saved" is set before the transfer, because code after Server.Transfer
                        // does not run.
                        CurrentFormState = "saved";
                        person.ID = _authentication.UpdatePersonInfo(person.ID);

                        if (!string.IsNullOrEmpty(NextUrl))
                        {
                            // Server.Transfer ends the current request, so base.SubmitClick below
                            // is skipped on this path.
                            HttpContext.Current.Server.Transfer(NextUrl);
                        }
                    }
                    else
                    {
                        ErrorContent = _personManager.Message;
                    }
                }
            }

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
            BankNameField.Text = server.HtmlDecode(person.BankName);
            Address1Field.Text = server.HtmlDecode(person.BankAddress1);
            Address2Field.Text = server.HtmlDecode(person.BankAddress2);
            Address3Field.Text = server.HtmlDecode(person.BankAddress3);
            CityField.Text = server.HtmlDecode(person.BankCity);
            RegionField.Text = server.HtmlDecode(person.BankRegion);
            PostalCodeField.Text = server.HtmlDecode(person.BankPostalCode);
            SortCodeField.Text = server.HtmlDecode(person.BankSortCode);
            AccountNoField.Text = server.HtmlDecode(person.BankAccountNo);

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
