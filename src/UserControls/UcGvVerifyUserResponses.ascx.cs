/*
 * Gives UcGvBase the verify-user-responses grid's fieldset, title, error label, grid and data
 * source with a UcGvVerifyUserResponsesWindow, all set before base.OnInit runs; like the
 * vend-points grid it passes no search controls.
 */
using System;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcGvVerifyUserResponses : UcGvBase<VerifyUserResponses, VerifyUserResponsesVerifyUserResponse>
{
    protected override void OnInit(EventArgs e)
    {
        UcGridView = new UcGvVerifyUserResponsesWindow();
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.ErrorContentLabel = ErrorContentLabel;
        base.GvControl = GvControl;
        base.DcDataSource = DcDataSource;
        base.OnInit(e);
    }
}
