/*
 * Grid view window for people with a search panel. OnInit sets the people entity manager and fills
 * the title list from form values, and OnLoad makes the grid's calendar extender fields read-only.
 * SetFilterExpressions turns each non-empty search control into one clause and joins the clauses
 * with " and " into FilterExpressions. Boolean values are lower-cased, text values are quoted with
 * single quotes doubled, and dates bound a registration range.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;

using FenviTec.Common.Web.UI;
using FenviTec.Common.Web.UI.WebControls;
using FenviTec.Common.System.String;

using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;
using FenviTec.Publisher.UI.Web.Controllers;
namespace FenviTec.Publisher.UI.Web.Windows
{
    public class UcGvPeopleEditWindow : UcGvWindow<People, PeoplePerson>
    {
        #region Public Properties

        /// <summary>
        /// These controls are set from outside but read only inside this class.
        /// </summary>
        public DropDownList TitleField { private get; set; }
        public TextBox NameField { private get; set; }
        public TextBox SurnameField { private get; set; }
        public TextBox DateRegisteredFrom { private get; set; }
        public TextBox DateRegisteredTo { private get; set; }
        public DropDownList ActiveField { private get; set; }
        public DropDownList DirectDebitSetupField { private get; set; }
        public DropDownList ReceiveEmailField { private get; set; }

        #endregion

        #region Page Events

        public override void OnInit(object sender, EventArgs e)
        {
            Em = new EmPeople();

            // The title list is filled before base.OnInit runs.
            PopulateDropDownListFromFormVal(TitleField, "Title", DropDownFirstText, string.Empty);

            base.OnInit(sender, e);
        }

        public override void OnLoad(object sender, EventArgs e)
        {
            base.OnLoad(sender, e);

            // This runs after base.OnLoad, so the grid's controls exist by then.
            SetCalendarExtenderFieldsReadOnly(GvControl);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Each clause is preceded by " and " only when text already exists. For example, Active
        /// "True" and name "O'Neil" give "Active = true and Name = 'O''Neil'". With no controls
        /// set, the result is an empty string.
        /// </summary>
        protected override void SetFilterExpressions()
        {
            var stringBuilder = new StringBuilder();

            var activeValue = WebUtils.GetValueFromControlAsString(ActiveField);

            if (!string.IsNullOrEmpty(activeValue))
            {
                stringBuilder.AppendFormat("Active = {0}", activeValue.ToLower());
            }

            var receiveEmail = WebUtils.GetValueFromControlAsString(ReceiveEmailField);

            if (!string.IsNullOrEmpty(receiveEmail))
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(" and ");
                }
                stringBuilder.AppendFormat("ReceiveEmail = {0}", receiveEmail.ToLower());
            }

            var directDebit = WebUtils.GetValueFromControlAsString(DirectDebitSetupField);

            if (!string.IsNullOrEmpty(directDebit))
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(" and ");
                }
                // DirectDebitSetup and Title values are inserted unquoted and without
                // lower-casing.
                stringBuilder.AppendFormat("DirectDebitSetup = {0}", directDebit);
            }

            var title = WebUtils.GetValueFromControlAsString(TitleField);

            if (!string.IsNullOrEmpty(title))
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(" and ");
                }
                stringBuilder.AppendFormat("Title = {0}", title);
            }

            var name = WebUtils.GetValueFromControlAsString(NameField);

            if (!string.IsNullOrEmpty(name))
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(" and ");
                }
                // Doubling single quotes keeps a name like O'Neil inside one quoted literal.
                stringBuilder.AppendFormat("Name = '{0}'", name.Replace("'", "''"));
            }

            var surname = WebUtils.GetValueFromControlAsString(SurnameField);

            if (!string.IsNullOrEmpty(surname))
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(" and ");
                }

                stringBuilder.AppendFormat("Surname = '{0}'", surname.Replace("'", "''"));
            }

            // DateTime.MinValue means no usable from-date, and then no lower bound is added.
            var searchFromDateTime = GetSearchDateTimeUtcFromControl(DateRegisteredFrom, DateFromKey);

            if (searchFromDateTime != DateTime.MinValue)
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(" and ");
                }
                stringBuilder.AppendFormat("RegisteredDateTime >= {0}", searchFromDateTime);
            }

            var searchToDateTime = GetSearchDateTimeUtcFromControl(DateRegisteredTo, DateToKey);

            // Unlike the from-date, this bound is added whenever the text box has text. It is
            // exclusive (<) while the lower bound is inclusive (>=).
            if (!string.IsNullOrEmpty(DateRegisteredTo.Text))
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(" and ");
                }
                stringBuilder.AppendFormat("RegisteredDateTime < {0}", searchToDateTime);
            }

            FilterExpressions = stringBuilder.ToString();
        }

        #endregion
    }
}
