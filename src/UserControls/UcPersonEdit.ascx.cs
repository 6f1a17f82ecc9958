/*
 * Sets up the person form used both for registration and for the signed-in profile, wiring its
 * fields, their rows and their validators into a UcPersonEditWindow and the captcha controls into
 * UcBase. Rows are passed alongside fields so that whole rows can be shown or hidden; AccountTests
 * finds password and captcha fields on the registration page but not on the profile page. The date
 * of birth arrives as separate day, month and year fields, together with DobField and a custom
 * validator.
 */
using System;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcPersonEdit : UcBase
{
    protected override void OnInit(EventArgs e)
    {
        UcFormView = new UcPersonEditWindow
        {
            AcceptPpRow = AcceptPpRow, AcceptPpField = AcceptPpField, AcceptPpVal = AcceptPpVal,
            AcceptTandCRow = AcceptTandCRow, AcceptTandCField = AcceptTandCField, AcceptTandCVal = AcceptTandCVal,
            ConfirmPassComVal = ConfirmPassComVal, ConfirmPassRow = ConfirmPassRow, ConfirmPassField = ConfirmPassField,
            DobDayField = DobDayField, DobMonthField = DobMonthField, DobYearField = DobYearField, DobField = DobField, DobCusVal = DobCusVal,
            EmailField = EmailField, MobileNoField = MobileNoField, NameField = NameField, OrgField = OrgField,
            PassCusVal = PassCusVal, PassRow = PassRow, PassRegExpVal = PassRegExpVal, PassReqVal = PassReqVal, PassField = PassField,
            ReceiveEmailField = ReceiveEmailField, ReceiveEmailRow = ReceiveEmailRow, RememberMeField = RememberMeField, RememberMeRow = RememberMeRow,
            SurnameField = SurnameField, TitleField = TitleField, UsernameField = UsernameField
        };
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.BlankContentLabel = BlankContentLabel;
        base.EditContentLabel = EditContentLabel;
        base.SavedContentLabel = SavedContentLabel;
        base.ErrorContentLabel = ErrorContentLabel;
        base.MessageContentLabel = MessageContentLabel;
        base.SubmitButton = SubmitButton;
        // The captcha parts go to the base class rather than to the window.
        base.CaptchaRow = CaptchaRow;
        base.CaptchaImageRow = CaptchaImageRow;
        base.CaptchaField = CaptchaField;
        base.CaptchaVal = CaptchaVal;
        base.CaptchaControl = CaptchaControl;
        base.OnInit(e);
    }
}
