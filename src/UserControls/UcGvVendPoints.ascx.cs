/*
 * Gives UcGvBase the vend-points grid's fieldset, title, error label, grid and data source with a
 * plain UcGvVendPointsWindow; unlike the transaction-header grid it passes no search panel or
 * search buttons.
 */
using System;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcGvVendPoints : UcGvBase<VendPoints, VendPointsVendPoint>
{
    protected override void OnInit(EventArgs e)
    {
        UcGridView = new UcGvVendPointsWindow();
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.ErrorContentLabel = ErrorContentLabel;
        base.GvControl = GvControl;
        base.DcDataSource = DcDataSource;
        base.OnInit(e);
    }
}
