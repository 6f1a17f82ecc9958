/*
 * Lists Products table rows in a grid whose window holds six search inputs: location, model
 * number, category, subcategory, supplier and manufacturer. The grid, data source and search
 * controls are assigned before base.OnInit.
 */
using System;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcGvProducts : UcGvBase<Products, ProductsProduct>
{
    protected override void OnInit(EventArgs e)
    {
        // These six inputs match those given to UcGvProductsPrices, though each is bound to a
        // different window class.
        UcGridView = new UcGvProductsEditWindow { LocationField = LocationField, ModelNoField = ModelNoField, ProductCatField = ProductCatField, ProductSubCatField = ProductSubCatField, SupplierField = SupplierField, ManufacturerField = ManufacturerField };
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.ErrorContentLabel = ErrorContentLabel;
        base.GvControl = GvControl;
        base.DcDataSource = DcDataSource;
        base.SearchPanel = SearchPanel;
        base.SearchShowButton = SearchShowButton;
        base.SearchSubmitButton = SearchSubmitButton;
        base.SearchClearButton = SearchClearButton;
        base.SearchCancelButton = SearchCancelButton;
        base.OnInit(e);
    }
}
