/*
 * Sets up the product listing with price options the same way as the plain product listing, using
 * UcRepProductsPricesWindow and the ProductsPrices entity.
 */
using System;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcRepProductsPrices : UcRepeaterBase<ProductsPrices, ProductsProductPrices>
{
    protected override void OnInit(EventArgs e)
    {
        UcRepeaterView = new UcRepProductsPricesWindow();
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.RepeaterControl = RepeaterControl;
        base.DcDataSource = DcDataSource;
        base.OnInit(e);
    }
}
