/*
 * Sets up the product listing: UcRepeaterBase receives a UcRepProductsWindow, the fieldset, title,
 * repeater and data source, all before its OnInit runs.
 */
using System;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcRepProducts : UcRepeaterBase<Products, ProductsProduct>
{
    protected override void OnInit(EventArgs e)
    {
        UcRepeaterView = new UcRepProductsWindow();
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.RepeaterControl = RepeaterControl;
        base.DcDataSource = DcDataSource;
        base.OnInit(e);
    }
}
