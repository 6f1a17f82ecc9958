/*
 * Shows one product record through the generic details-view window. Init sets the product entity
 * manager before the base init runs, because the base uses it for a new record id and for the
 * previous and next ids. In read-only mode the category, subcategory, manufacturer, supplier and
 * country labels show names looked up by the product's foreign key ids. In edit and insert mode
 * the matching drop-down lists are filled from their own entity managers.
 */
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Interfaces;
using FenviTec.Publisher.Data.Managers;
using System.Web.UI.WebControls;

namespace FenviTec.Publisher.UI.Web.Windows
{
    public class UcDvProductDetailWindow : UcDvWindow<Products, ProductsProduct>
    {
        /// <summary>
        /// Each control property is set by AssignControlsToProperties when a control in the details
        /// view has the same ID and exactly this type. A property with no such control stays null,
        /// and its step below is skipped.
        /// </summary>
        public TextBox ProductCodeField { get; set; }

        public TextBox PatAutoTestField { get; set; }

        public DropDownList ProductCatIDField { get; set; }

        public Label ProductCatIDLabel { get; set; }

        public DropDownList ProductSubCatIDField { get; set; }

        public Label ProductSubCatIDLabel { get; set; }

        public DropDownList ManufacturerIDField { get; set; }

        public Label ManufacturerIDLabel { get; set; }

        public TextBox ProductNameField { get; set; }

        public TextBox ProductDescriptionField { get; set; }

        public TextBox SerialNoField { get; set; }

        public DropDownList CountryOfOriginIDField { get; set; }

        public Label CountryOfOriginIDLabel { get; set; }

        public TextBox CaseWeightField { get; set; }

        public DropDownList SupplierIDField { get; set; }

        public Label SupplierIDLabel { get; set; }

        public TextBox CostPriceField { get; set; }

        public TextBox PurchasedField { get; set; }

        public TextBox DisposedField { get; set; }

        public TextBox ProductNotesField { get; set; }

        #region Overriding Controller Base

        public override void OnInit(object sender, System.EventArgs e)
        {
            // Must come before base.OnInit, which calls Em.GetNewRecordId and Em.Select.
            Em = new EmProducts();

            base.OnInit(sender, e);
        }

        protected override void PopulateSelectedForeignValues()
        {
            // Reloads the product by SelectedValue; a missing product leaves every label
            // unchanged.
            var item = Em.SelectChildById(SelectedValue);

            if (item == null) return;

            if (ProductCatIDLabel != null)
            {
                var em = new EmProductCats();
                // Each label gets its name from its own entity manager, e.g. a ProductCatID of 4
                // shows category 4's Name. An id with no record leaves the label text as it was.
                var selectedItem = em.SelectChildById(item.ProductCatID);
                if (selectedItem != null)
                    ProductCatIDLabel.Text = selectedItem.Name;
            }

            if (ProductSubCatIDLabel != null)
            {
                var em = new EmProductSubCats();
                var selectedItem = em.SelectChildById(item.ProductSubCatID);
                if (selectedItem != null)
                    ProductSubCatIDLabel.Text = selectedItem.Name;
            }

            if (ManufacturerIDLabel != null)
            {
                var em = new EmManufacturers();
                var selectedItem = em.SelectChildById(item.ManufacturerID);
                // Manufacturers and suppliers show ManufacturerName and SupplierName rather than
                // Name.
                if (selectedItem != null)
                    ManufacturerIDLabel.Text = selectedItem.ManufacturerName;
            }

            if (SupplierIDLabel != null)
            {
                var em = new EmSuppliers();
                var selectedItem = em.SelectChildById(item.SupplierID);
                if (selectedItem != null)
                    SupplierIDLabel.Text = selectedItem.SupplierName;
            }

            if (CountryOfOriginIDLabel != null)
            {
                var em = new EmCountries();
                var selectedItem = em.SelectChildById(item.CountryOfOriginID);
                if (selectedItem != null)
                    CountryOfOriginIDLabel.Text = selectedItem.Name;
            }
        }

        /// <summary>
        /// Runs only in edit and insert mode, before AddValuesToDropDowns adds the record's current
        /// value if it is missing from a list.
        /// </summary>
        protected override void PopulateDropDownsFromEntityManagers()
        {
            if (ProductCatIDField != null)
            {
                IEmBase<ProductCats, ProductCatsProductCat> em = new EmProductCats();
                // The category list's first item has a fixed value of "0", while the others use
                // DropDownFirstValue, which is also "0" unless changed.
                PopulateDropDownListFromEntity(em, null, em.IdFieldName, em.TextFieldNames, ProductCatIDField, DropDownFirstText, "0");
            }

            if (ProductSubCatIDField != null)
            {
                IEmBase<ProductSubCats, ProductSubCatsProductSubCat> em = new EmProductSubCats();
                PopulateDropDownListFromEntity(em, null, em.IdFieldName, em.TextFieldNames, ProductSubCatIDField, DropDownFirstText, DropDownFirstValue);
            }

            if (ManufacturerIDField != null)
            {
                IEmBase<Manufacturers, ManufacturersManufacturer> em = new EmManufacturers();
                PopulateDropDownListFromEntity(em, null, em.IdFieldName, em.TextFieldNames, ManufacturerIDField, DropDownFirstText, DropDownFirstValue);
            }

            if (CountryOfOriginIDField != null)
            {
                IEmBase<Countries, CountriesCountry> em = new EmCountries();
                PopulateDropDownListFromEntity(em, null, em.IdFieldName, em.TextFieldNames, CountryOfOriginIDField, DropDownFirstText, DropDownFirstValue);
            }

            if (SupplierIDField != null)
            {
                IEmBase<Suppliers, SuppliersSupplier> em = new EmSuppliers();
                PopulateDropDownListFromEntity(em, null, em.IdFieldName, em.TextFieldNames, SupplierIDField, DropDownFirstText, DropDownFirstValue);
            }
        }

        #endregion
    }
}
