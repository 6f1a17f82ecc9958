/*
 * Uses UcDvSupplierDetailEditWindow for supplier rows and assigns the five base form controls
 * before base.OnInit runs.
 */
using System;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcDvSupplier : UcDvBase<Suppliers, SuppliersSupplier>
{
    protected override void OnInit(EventArgs e)
    {
        UcDetailsView = new UcDvSupplierDetailEditWindow();
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.ErrorContentLabel = ErrorContentLabel;
        base.DvControl = DvControl;
        base.DcDataSource = DcDataSource;
        base.OnInit(e);
    }
}
