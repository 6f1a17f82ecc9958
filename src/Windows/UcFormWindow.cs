using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FenviTec.Publisher.Common.Keys;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Interfaces;
using FenviTec.Publisher.Data.Managers;
using FenviTec.Publisher.UI.Web.Controls;
using FenviTec.Publisher.UI.Web.ViewsInterfaces;

namespace FenviTec.Publisher.UI.Web.Windows
{
    /// <summary>
    /// The controller behind every form window. It wires the submit button, checks the captcha
    /// answer against the session's captcha, shows the label and button text of the current
    /// FormState and fills the form's dropdowns.
    /// </summary>
    public class UcFormWindow : IFormViewUc
    {
        public const string DateFromKey = "DateFrom";
        public const string DateToKey = "DateTo";
        private const string CalendarCssClass = "calendar";

        public UcFormWindow()
        {
            DateFormat = "dd/MM/yyyy";
            FieldSuffix = "Field";
        }

        #region Properties

        public string FormTitle { get; set; }
        public string BlankContent { get; set; }
        public string SavedContent { get; set; }
        public string EditContent { get; set; }
        public string ErrorContent { get; set; }
        public string MessageContent { get; set; }
        public string SelectUrl { get; set; }
        public string CancelUrl { get; set; }
        public string RedirectUrl { get; set; }
        public string ReturnUrl { get; set; }
        public string NextUrl { get; set; }
        public string PreviousUrl { get; set; }
        public string LinkUrl { get; set; }
        public string SubmitButtonText { get; set; }
        public string SubmitButtonBlankText { get; set; }
        public string SubmitButtonEditText { get; set; }
        /// <summary>
        /// One of the FormState constants.
        /// </summary>
        public string CurrentFormState { get; set; }
        public Page UcPage { get; set; }
        public HtmlGenericControl FieldSet { get; set; }
        public Label BlankContentLabel { get; set; }
        public Button CancelButton { get; set; }
        public Button ClearButton { get; set; }
        public Label EditContentLabel { get; set; }
        public Label ErrorContentLabel { get; set; }
        public HtmlGenericControl FormTitleLegend { get; set; }
        public Label SavedContentLabel { get; set; }
        public HtmlGenericControl CaptchaRow { get; set; }
        public HtmlGenericControl CaptchaImageRow { get; set; }
        public TextBox CaptchaField { get; set; }
        public CaptchaControl CaptchaControl { get; set; }
        public CustomValidator CaptchaVal { get; set; }
        public Label MessageContentLabel { get; set; }
        public Button SubmitButton { get; set; }
        public ValidationSummary ValSum { get; set; }
        public string DropDownFirstText { get; set; }
        public string DropDownFirstValue { get; set; }
        public string DropDownNoValuesText { get; set; }
        /// <summary>
        /// A message shown beside the form, such as a mail that could not be sent.
        /// </summary>
        public string Message { get; set; }
        public string DateFormat { get; set; }
        /// <summary>
        /// A control's ID is its field's name plus this, e.g. ProductCatIDField binds ProductCatID.
        /// </summary>
        public string FieldSuffix { get; set; }

        #endregion

        #region Events

        public virtual void OnInit(object sender, EventArgs e)
        {
            if (SubmitButton != null)
            {
                SubmitButton.Click += SubmitClick;
            }
            if (CaptchaVal != null)
            {
                CaptchaVal.ServerValidate += CaptchaValServerValidate;
            }
        }

        public virtual void OnLoad(object sender, EventArgs e)
        {
            SetFormState();
        }

        public virtual void SubmitClick(object sender, EventArgs e)
        {
            SetFormState();
        }

        /// <summary>
        /// The answer must be the session's captcha characters, in any case.
        /// </summary>
        private void CaptchaValServerValidate(object source, ServerValidateEventArgs args)
        {
            var captcha = HttpContext.Current.Session == null ? null : HttpContext.Current.Session[SessionKeys.Captcha] as string;
            args.IsValid = captcha != null && CaptchaField != null && string.Equals(CaptchaField.Text.Trim(), captcha, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Form state and navigation

        /// <summary>
        /// Puts the current state's content into its label, empties the other labels and sets
        /// the submit button's text: SubmitButtonText when set, else the edit or blank text.
        /// </summary>
        public void SetFormState()
        {
            if (FormTitleLegend != null && FormTitle != null)
            {
                FormTitleLegend.InnerText = FormTitle;
            }
            SetLabel(BlankContentLabel, CurrentFormState == FormState.Blank || CurrentFormState == FormState.Clear ? BlankContent : null);
            SetLabel(EditContentLabel, CurrentFormState == FormState.Edit ? EditContent : null);
            SetLabel(SavedContentLabel, CurrentFormState == FormState.Saved ? SavedContent : null);
            SetLabel(ErrorContentLabel, CurrentFormState == FormState.Error || CurrentFormState == FormState.Failed ? ErrorContent : null);
            SetLabel(MessageContentLabel, MessageContent + Message);
            if (SubmitButton != null)
            {
                string text = !string.IsNullOrEmpty(SubmitButtonText) ? SubmitButtonText
                    : CurrentFormState == FormState.Edit ? SubmitButtonEditText : SubmitButtonBlankText;
                if (!string.IsNullOrEmpty(text))
                {
                    SubmitButton.Text = text;
                }
            }
        }

        /// <summary>
        /// The URL that a Select, Link, Next, Previous, New, Cancel or Exit command leads to.
        /// </summary>
        public string GetRedirectUrl(string command, string argument)
        {
            switch (command)
            {
                case FormCommand.Select:
                case FormCommand.New:
                    return SelectUrl;
                case FormCommand.Link:
                    return LinkUrl;
                case FormCommand.Next:
                    return NextUrl;
                case FormCommand.Previous:
                    return string.IsNullOrEmpty(PreviousUrl) ? NextUrl : PreviousUrl;
                case FormCommand.Cancel:
                    return CancelUrl;
                case FormCommand.Exit:
                    return ReturnUrl;
                default:
                    return null;
            }
        }

        private static void SetLabel(Label label, string text)
        {
            if (label != null)
            {
                label.Text = text;
            }
        }

        #endregion

        #region Dropdowns

        public void PopulateDropDownListFromEntity<TParent, TChild>(IEmBase<TParent, TChild> em, string filterExpressions, string valueFieldName, string textFieldNames, DropDownList dropDownList, string firstText)
            where TParent : IDataEntities<TChild>
            where TChild : IDataEntity
        {
            PopulateDropDownListFromEntity(em, filterExpressions, valueFieldName, textFieldNames, dropDownList, firstText, DropDownFirstValue);
        }

        /// <summary>
        /// Fills the list with the manager's rows that pass the filter, in ID order: the value
        /// field as value and the text fields, joined by ": ", as text. A first item goes on top
        /// when firstText is set. A selected value that is still in the list stays selected.
        /// </summary>
        public void PopulateDropDownListFromEntity<TParent, TChild>(IEmBase<TParent, TChild> em, string filterExpressions, string valueFieldName, string textFieldNames, DropDownList dropDownList, string firstText, string firstValue)
            where TParent : IDataEntities<TChild>
            where TChild : IDataEntity
        {
            if (dropDownList == null)
            {
                return;
            }
            string selectedValue = dropDownList.SelectedValue;
            dropDownList.Items.Clear();
            string[] textNames = textFieldNames.Split(',');
            foreach (TChild item in em.Select(null, null, filterExpressions))
            {
                string text = string.Join(": ", textNames.Select(name => GetFieldValue(item, name.Trim())));
                dropDownList.Items.Add(new ListItem(HttpUtility.HtmlDecode(text), GetFieldValue(item, valueFieldName)));
            }
            if (firstText != null)
            {
                dropDownList.Items.Insert(0, new ListItem(firstText, firstValue ?? string.Empty));
            }
            if (dropDownList.Items.FindByValue(selectedValue) != null)
            {
                dropDownList.SelectedValue = selectedValue;
            }
        }

        /// <summary>
        /// Fills the list with the form values stored under formKey, e.g. "Title".
        /// </summary>
        public void PopulateDropDownListFromFormVal(DropDownList dropDownList, string formKey, string firstText, string firstValue)
        {
            var em = new EmBase<FormValues, FormValuesFormValue>();
            PopulateDropDownListFromEntity(em, "FormKey='" + formKey.Replace("'", "''") + "'", "Value", "Text", dropDownList, firstText, firstValue);
        }

        public void PopulateTitleDropDownList(DropDownList dropDownList)
        {
            PopulateDropDownListFromFormVal(dropDownList, "Title", DropDownFirstText, DropDownFirstValue);
        }

        /// <summary>
        /// The years from this year plus offset back to this year less years, latest first;
        /// e.g. 100 and -13 give the birth years of people aged 13 to 100.
        /// </summary>
        public void PopulateYearDropDownList(DropDownList dropDownList, int years, int offset)
        {
            if (dropDownList == null)
            {
                return;
            }
            dropDownList.Items.Clear();
            for (int year = DateTime.Now.Year + offset; year >= DateTime.Now.Year - years; year--)
            {
                dropDownList.Items.Add(year.ToString());
            }
            if (DropDownFirstText != null)
            {
                dropDownList.Items.Insert(0, new ListItem(DropDownFirstText, DropDownFirstValue ?? string.Empty));
            }
        }

        public void PopulateLocationDropDownList(DropDownList dropDownList)
        {
            var em = new EmLocations();
            PopulateDropDownListFromEntity(em, null, em.IdFieldName, em.TextFieldNames, dropDownList, DropDownFirstText);
        }

        /// <summary>
        /// Fills each dropdown in the control whose field has stored form values, e.g. TitleField.
        /// </summary>
        public void PopulateDropDownsFromFormVals(Control control)
        {
            FormValuesFormValue[] values = new EmBase<FormValues, FormValuesFormValue>().Select(null, null, null);
            foreach (DropDownList dropDownList in GetControls<DropDownList>(control).Where(d => d.ID != null && d.ID.EndsWith(FieldSuffix)))
            {
                string formKey = dropDownList.ID.Substring(0, dropDownList.ID.Length - FieldSuffix.Length);
                if (values.Any(v => v.FormKey == formKey))
                {
                    PopulateDropDownListFromFormVal(dropDownList, formKey, DropDownFirstText, DropDownFirstValue);
                }
            }
        }

        private static string GetFieldValue(object item, string fieldName)
        {
            object value = item.GetType().GetProperty(fieldName).GetValue(item, null);
            return value == null ? string.Empty : value.ToString();
        }

        #endregion

        #region Form controls

        /// <summary>
        /// A regular expression validator with no expression takes the one that the setting
        /// named by its ID holds, e.g. CostPriceRegExpVal.
        /// </summary>
        public void SetRegularExpressions(Control control)
        {
            foreach (RegularExpressionValidator validator in GetControls<RegularExpressionValidator>(control))
            {
                if (string.IsNullOrEmpty(validator.ValidationExpression) && validator.ID != null && ConfigurationManager.AppSettings[validator.ID] != null)
                {
                    validator.ValidationExpression = ConfigurationManager.AppSettings[validator.ID];
                }
            }
        }

        /// <summary>
        /// The date boxes (CSS class "calendar") of the form that holds the control, its naming
        /// container, are made read-only in the browser, so their dates come from the calendar;
        /// the posted value is still read. The form's other data controls are not walked into:
        /// one that has not loaded its state yet would be built empty.
        /// </summary>
        public void SetCalendarExtenderFieldsReadOnly(Control control)
        {
            foreach (TextBox textBox in GetControls<TextBox>(control == null ? null : control.NamingContainer ?? control, c => c == control || !(c is BaseDataBoundControl)).Where(t => t.CssClass.Split(' ').Contains(CalendarCssClass)))
            {
                textBox.Attributes["readonly"] = "readonly";
            }
        }

        public void ClearFormControls(Control control)
        {
            foreach (Control child in GetControls<Control>(control))
            {
                if (child is TextBox)
                {
                    ((TextBox)child).Text = string.Empty;
                }
                else if (child is ListControl)
                {
                    ((ListControl)child).ClearSelection();
                }
                else if (child is CheckBox)
                {
                    ((CheckBox)child).Checked = false;
                }
            }
        }

        /// <summary>
        /// Hides each control and disables the inputs and validators inside it.
        /// </summary>
        public void DisableControls(List<Control> controls)
        {
            foreach (Control control in controls.Where(c => c != null))
            {
                control.Visible = false;
                foreach (WebControl webControl in GetControls<WebControl>(control))
                {
                    webControl.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The date in the box as UTC, moved on a day for DateToKey so that the search includes
        /// that day; DateTime.MinValue for an empty or bad date.
        /// </summary>
        public DateTime GetSearchDateTimeUtcFromControl(TextBox control, string key)
        {
            DateTime date;
            if (control == null || !DateTime.TryParse(control.Text, out date))
            {
                return DateTime.MinValue;
            }
            return (key == DateToKey ? date.AddDays(1) : date).ToUniversalTime();
        }

        /// <summary>
        /// The control and every control inside it that is a T, leaving out the controls that
        /// enter refuses and those inside them.
        /// </summary>
        private static IEnumerable<T> GetControls<T>(Control control, Func<Control, bool> enter = null) where T : Control
        {
            if (control == null || (enter != null && !enter(control)))
            {
                yield break;
            }
            if (control is T)
            {
                yield return (T)control;
            }
            foreach (Control child in control.Controls)
            {
                foreach (T found in GetControls<T>(child, enter))
                {
                    yield return found;
                }
            }
        }

        #endregion
    }
}
