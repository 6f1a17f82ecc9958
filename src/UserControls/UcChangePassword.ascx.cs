/*
 * Wires the three password fields into a new UcChangePasswordWindow and the form parts into
 * UcBase. All of this happens before base.OnInit, so the base runs with everything set.
 */
using System;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcChangePassword : UcBase
{
    protected override void OnInit(EventArgs e)
    {
        UcFormView = new UcChangePasswordWindow { OldPasswordField = OldPasswordField, PasswordField = PasswordField, ConfirmPassField = ConfirmPassField };
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.SavedContentLabel = SavedContentLabel;
        base.ErrorContentLabel = ErrorContentLabel;
        base.SubmitButton = SubmitButton;
        base.OnInit(e);
    }
}
