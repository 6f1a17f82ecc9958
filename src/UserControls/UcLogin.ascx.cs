/*
 * Builds the sign-in window from the username, password and remember-me fields, and hands UcBase
 * the fieldset, the blank, saved and error labels and the submit button before its own OnInit.
 */
using System;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcLogin : UcBase
{
    protected override void OnInit(EventArgs e)
    {
        UcFormView = new UcLoginWindow { UsernameField = UsernameField, PasswordField = PasswordField, RememberMeField = RememberMeField };
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.BlankContentLabel = BlankContentLabel;
        base.SavedContentLabel = SavedContentLabel;
        base.ErrorContentLabel = ErrorContentLabel;
        base.SubmitButton = SubmitButton;
        base.OnInit(e);
    }
}
