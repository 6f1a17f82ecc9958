/*
 * Bridges a user control's settings to a separate form-view object. The hosting page or markup
 * sets texts, URLs and child-control references on the public properties. OnInit copies them onto
 * UcFormView and then calls its OnInit, and OnLoad forwards to its OnLoad. Every step is skipped
 * when UcFormView is null, so the control then behaves as a plain UserControl. Three helpers
 * convert loosely typed data-binding values for display.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FenviTec.Publisher.UI.Web.Controls;
using FenviTec.Publisher.UI.Web.ViewsInterfaces;

namespace FenviTec.Publisher.UI.Web.Controllers
{
	public abstract class UcBase : UserControl, IFormViewBase
	{
        /// <summary>
        /// Day/month/year with a 24-hour clock, such as 14:05, used by ToLocalTimeFormatted.
        /// </summary>
        protected readonly string DateTimeFormatString = "dd/MM/yyyy HH:mm";
        /// <summary>
        /// Most settings have a public setter and a protected getter, so the page can assign them
        /// but only derived classes read them back; they stay plain values until OnInit passes them
        /// on.
        /// </summary>
        public string FormTitle { protected get; set; }
        public string BlankContent { protected get; set; }
        public string SavedContent { protected get; set; }
        public string EditContent { protected get; set; }
        public string ErrorContent { protected get; set; }
        public string MessageContent { protected get; set; }
        public string SelectUrl { protected get; set; }
        public string CancelUrl { protected get; set; }
        public string RedirectUrl { get; set; }
        public string ReturnUrl { protected get; set; }
        public string NextUrl { protected get; set; }
        public string PreviousUrl { protected get; set; }
        public string LinkUrl { protected get; set; }
        public string SubmitButtonText {  protected get; set; }
        public string SubmitButtonBlankText { protected get; set; }
        public string SubmitButtonEditText { protected get; set; }
        public IFormViewUc UcFormView { get; set; }
        public Page UcPage { get; set; }

        public HtmlGenericControl FieldSet { get; set; }
        public Label BlankContentLabel { get; set; }
        public Button CancelButton { get; set; }
        public Button ClearButton { get; set; }
        public Label EditContentLabel { get; set; }
        public Label ErrorContentLabel { get; set; }
        public HtmlGenericControl FormTitleLegend { get; set; }
        public Label MessageContentLabel { get; set; }
        public Label SavedContentLabel { get; set; }
        public Button SubmitButton { get; set; }
        public ValidationSummary ValSum { get; set; }
        public string DropDownFirstText { get; set; }
        public string DropDownFirstValue { get; set; }
        public string DropDownNoValuesText { get; set; }
        public string CurrentFormState { get; set; }
		public HtmlGenericControl CaptchaRow { get; set; }
		public HtmlGenericControl CaptchaImageRow { get; set; }
        public TextBox CaptchaField { get; set; }
        public CaptchaControl CaptchaControl { get; set; }
        public CustomValidator CaptchaVal { get; set; }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Copying happens in OnInit so the form view holds every value and control reference
            // before its own OnInit and before the load phase begins.
            if (UcFormView == null)
            {
                return;
            }

            UcFormView.FormTitle = FormTitle;
            UcFormView.BlankContent = BlankContent;
            UcFormView.SavedContent = SavedContent;
            UcFormView.EditContent = EditContent;
            UcFormView.ErrorContent = ErrorContent;
            UcFormView.MessageContent = MessageContent;

            UcFormView.SelectUrl = SelectUrl;
            UcFormView.CancelUrl = CancelUrl;
            UcFormView.ReturnUrl = ReturnUrl;
            UcFormView.NextUrl = NextUrl;
            UcFormView.PreviousUrl = PreviousUrl;
            UcFormView.LinkUrl = LinkUrl;

            UcFormView.SubmitButtonText = SubmitButtonText;
            UcFormView.SubmitButtonBlankText = SubmitButtonBlankText;
            UcFormView.SubmitButtonEditText = SubmitButtonEditText;

            // The live Page is passed here rather than this control's UcPage property, so a UcPage
            // assigned to this control is not forwarded.
            UcFormView.UcPage = Page;
            UcFormView.FieldSet = FieldSet;
            UcFormView.BlankContentLabel = BlankContentLabel;
            UcFormView.MessageContentLabel = MessageContentLabel;

            UcFormView.CancelButton = CancelButton;
            UcFormView.ClearButton = ClearButton;
            UcFormView.EditContentLabel = EditContentLabel;
            UcFormView.ErrorContentLabel = ErrorContentLabel;
            UcFormView.FormTitleLegend = FormTitleLegend;
            UcFormView.SavedContentLabel = SavedContentLabel;
            UcFormView.SubmitButton = SubmitButton;
			UcFormView.CaptchaRow = CaptchaRow;
			UcFormView.CaptchaImageRow = CaptchaImageRow;
			UcFormView.CaptchaField = CaptchaField;
            UcFormView.CaptchaVal = CaptchaVal;

            // Called last so the form view sees all the assignments above.
            UcFormView.OnInit(this, e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (UcFormView != null)
            {
                UcFormView.OnLoad(this, e);
            }
        }

	    /// <summary>
	    /// Null counts as false; otherwise Convert.ToBoolean decides, so true or "True" gives true,
	    /// and a string that is not a boolean throws FormatException.
	    /// </summary>
	    public bool IsBoolean(object value)
	    {
	        return ((value != null) && (Convert.ToBoolean(value)));
	    }

	    /// <summary>
	    /// Null counts as false; any other value is converted to int, so 0 or "0" gives false and 5
	    /// gives true, while a value that cannot convert throws.
	    /// </summary>
	    public bool IsNotZero(object value)
	    {
	        return ((value != null) && (Convert.ToInt32(value) != 0));
	    }

		/// <summary>
		/// Parses the value's text with the current culture. A string without an offset has
		/// unspecified kind, which ToLocalTime treats as UTC and shifts to the server's zone before
		/// formatting. Null returns null, and unparseable text throws FormatException.
		/// </summary>
		public string ToLocalTimeFormatted(object value)
		{
			if (value == null)
			{
				return null;
			}
			var dateTime = DateTime.Parse(value.ToString());
			return dateTime.ToLocalTime().ToString(DateTimeFormatString);
		}
	}
}
