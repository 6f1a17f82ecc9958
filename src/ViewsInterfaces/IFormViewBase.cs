/*
 * Lists what a form user control exposes. This includes texts for its title and for the blank,
 * saved, edit, error and message states, navigation URLs and submit-button texts. It also includes
 * the labels and controls that show them, captcha controls, a validation summary and drop-down
 * texts.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace FenviTec.Publisher.UI.Web.ViewsInterfaces
{
    public interface IFormViewBase
    {
        /// <summary>
        /// Most members are set-only, so callers push values in but cannot read them back.
        /// RedirectUrl is the only URL that can also be read.
        /// </summary>
        string FormTitle { set; }
        string BlankContent { set; }
        string SavedContent { set; }
        string EditContent { set; }
        string ErrorContent { set; }
        string MessageContent { set; }
        string SelectUrl { set; }
        string CancelUrl { set; }
        string RedirectUrl { get; set; }
        string ReturnUrl { set; }
        string NextUrl { set; }
        string PreviousUrl { set; }
        string LinkUrl { set; }
        string SubmitButtonText { set; }
        string SubmitButtonBlankText { set; }
        string SubmitButtonEditText { set; }
        string CurrentFormState { set; }
        Page UcPage { get; set; }
        HtmlGenericControl FieldSet { get; set; }
        Label BlankContentLabel { get; set; }
        Button CancelButton { get; set; }
        Button ClearButton { get; set; }
        Label EditContentLabel { set; }
        Label ErrorContentLabel { set; }
        HtmlGenericControl FormTitleLegend { set; }
        Label SavedContentLabel { set; }
        HtmlGenericControl CaptchaRow { get; set; }
        HtmlGenericControl CaptchaImageRow { get; set; }
        TextBox CaptchaField { get; set; }
        Controls.CaptchaControl CaptchaControl { get; set; }
        CustomValidator CaptchaVal { get; set; }
        Label MessageContentLabel { set; }
        Button SubmitButton { set; }
        ValidationSummary ValSum { get; set; }
        string DropDownFirstText { get; set; }
        string DropDownFirstValue { get; set; }
        string DropDownNoValuesText { get; set; }
    }
}
