/*
 * Sets up the sign-out form: a UcLogoutWindow that starts in the Blank state, plus the labels and
 * submit button for UcBase; no error label is passed.
 */
using System;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcLogout : UcBase
{
    protected override void OnInit(EventArgs e)
    {
        UcFormView = new UcLogoutWindow { CurrentFormState = FormState.Blank };
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.BlankContentLabel = BlankContentLabel;
        base.SavedContentLabel = SavedContentLabel;
        base.SubmitButton = SubmitButton;
        base.OnInit(e);
    }
}
