/*
 * A filterable grid window over price histories grouped by price code. OnInit creates the entity
 * manager and fills each optional filter dropdown the page has supplied. The entity managers it
 * creates are kept in fields, and SetFilterExpressions later reads their key names from them.
 * SetFilterExpressions joins one clause for each filter control that has a value into a single AND
 * expression. A change of location rebinds the grid, but only while no row is being edited or
 * inserted.
 */
using System;
using System.Data.SqlTypes;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using FenviTec.Common.Web.UI;
using FenviTec.Common.System;

namespace FenviTec.Publisher.UI.Web.Windows
{
    using Data.Entities;
    using Data.Managers;

    /// <summary>
    /// Manage Stock Price History List Window
    /// </summary>
    /// <remarks>
    /// The web page using this control must define static controls for grid overall controls
    /// </remarks>
    public class UcGvPriceHistoriesEditWindow : UcGvWindow<PriceHistoriesPriceCode, PriceHistoriesPriceHistoryPriceCode>
    {
        #region IWindowPageBase members

        /// <summary>
        /// Initial OnInit method. Sets instance of EmPriceHistoriesPriceCodes
        /// Populates dropdowns from entities.
        /// </summary>
        /// <param name="sender">Event sender object</param>
        /// <param name="e">Event arguments</param>
        public override void OnInit(object sender, EventArgs e)
        {
            // The manager and the dropdown contents are set up before base.OnInit runs. Each
            // private manager field is assigned only when its control exists, matching the null
            // checks in SetFilterExpressions.
            Em = new EmPriceHistoriesPriceCodes();

            if (LocationField != null)
            {
                PopulateLocationDropDownList(LocationField);
                // Only the location list triggers a rebind on change. The other filters take
                // effect at the next bind.
                LocationField.SelectedIndexChanged += LocationFieldSelectedIndexChanged;
            }

            if (ProductCatField != null)
            {
                _emProductCatDm = new EmProductCats();
                PopulateDropDownListFromEntity(_emProductCatDm, null, _emProductCatDm.IdFieldName, _emProductCatDm.TextFieldNames, ProductCatField, DropDownFirstText, null);
            }

            if (ProductSubCatField != null)
            {
                _emProductSubCatDm = new EmProductSubCats();
                PopulateDropDownListFromEntity(_emProductSubCatDm, null, _emProductSubCatDm.IdFieldName, _emProductSubCatDm.TextFieldNames, ProductSubCatField, DropDownFirstText, null);
            }

            if (SupplierField != null)
            {
                _emSupplierDm = new EmSuppliers();
                PopulateDropDownListFromEntity(_emSupplierDm, null, _emSupplierDm.IdFieldName, _emSupplierDm.TextFieldNames, SupplierField, DropDownFirstText, null);
            }

            if (ManufacturerField != null)
            {
                _emManufacturerDm  =new EmManufacturers();
                PopulateDropDownListFromEntity(_emManufacturerDm, null, _emManufacturerDm.IdFieldName, _emManufacturerDm.TextFieldNames, ManufacturerField, DropDownFirstText, null);
            }

            if (PriceField != null)
            {
                _emPriceDm = new EmPrices();
                // Unlike the other lists, prices use KeyFieldName as their value.
                // SetFilterExpressions filters on that same KeyFieldName.
                PopulateDropDownListFromEntity(_emPriceDm, null, _emPriceDm.KeyFieldName, _emPriceDm.TextFieldNames, PriceField, DropDownFirstText, null);
            }

            if (ProductField != null)
            {
                _emProductDm = new EmProducts();
                PopulateDropDownListFromEntity(_emProductDm, null, _emProductDm.IdFieldName, _emProductDm.TextFieldNames, ProductField, DropDownFirstText, null);
            }

            base.OnInit(sender, e);
        }

        /// <summary>
        /// Manages selected index change in the Location dropdown controls
        /// </summary>
        private void LocationFieldSelectedIndexChanged(object sender, EventArgs e)
        {
            bool isGridInEditOrInsertState = false;

            foreach (GridViewRow row in GvControl.Rows)
            {
                // Only these four exact state combinations count as editing or inserting. One such
                // row is enough to skip the rebind, so pending edits are not lost to a DataBind.
                if (row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit) ||
                    row.RowState == DataControlRowState.Edit ||
                    row.RowState == (DataControlRowState.Alternate | DataControlRowState.Insert) ||
                    row.RowState == DataControlRowState.Insert)
                {
                    isGridInEditOrInsertState = true;
                }
            }

            // rebind the grid
            if (!isGridInEditOrInsertState)
                GvControl.DataBind();
        }

        /// <summary>
        /// Sets filter expression based on selected criteria given by each control and then grid binds others will be empty
        /// </summary>
        protected override void SetFilterExpressions()
        {
            var sb = new StringBuilder();

            // Populate location from UI control
            if (LocationField != null)
            {
                // For the integer filters a value of 0 adds no clause. The location clause uses a
                // fresh EmLocations for its foreign key name, because no location manager is kept.
                int locationId = WebUtils.GetValueFromControlAsInt(LocationField);

                if (locationId != 0)
                {
                    if (sb.Length > 0)
                        sb.Append(" and ");
                    var emLocation = new EmLocations();
                    sb.AppendFormat("{0}={1}", emLocation.ForeignKeyFieldName, locationId);
                }
            }

            // Populate ModelNo from UI control
            if (ModelNoField != null)
            {
                string modelNo = WebUtils.GetValueFromControlAsString(ModelNoField);
                if (!string.IsNullOrEmpty(modelNo))
                {
                    if (sb.Length > 0)
                        sb.Append(" and ");
                    // Single quotes are doubled to fit inside the quoted literal. The LIKE has no
                    // wildcards of its own, so without % or _ in the value it matches the exact
                    // text only.
                    sb.AppendFormat("{0} LIKE '{1}'", "ModelNo", modelNo.Replace("'", "''"));
                }
            }

            // Populate Product Cat from UI control
            if (ProductCatField != null)
            {
                int productCatId = WebUtils.GetValueFromControlAsInt(ProductCatField);

                if (productCatId != 0)
                {
                    if (sb.Length > 0)
                        sb.Append(" and ");
                    // Numeric IDs are appended unquoted. For location 3 and category 5 the result
                    // is "location key=3 and category key=5", with each manager's foreign key
                    // field name on the left.
                    sb.AppendFormat("{0}={1}", _emProductCatDm.ForeignKeyFieldName, productCatId);
                }
            }

            // Populate Product SubCat from UI control
            if (ProductSubCatField != null)
            {
                int productSubCatId = WebUtils.GetValueFromControlAsInt(ProductSubCatField);

                if (productSubCatId != 0)
                {
                    if (sb.Length > 0)
                        sb.Append(" and ");
                    sb.AppendFormat("{0}={1}", _emProductSubCatDm.ForeignKeyFieldName, productSubCatId);
                }
            }

            // Populate Supplier from UI control
            if (SupplierField != null)
            {
                int supplierId = WebUtils.GetValueFromControlAsInt(SupplierField);

                if (supplierId != 0)
                {
                    if (sb.Length > 0)
                        sb.Append(" and ");
                    sb.AppendFormat("{0}={1}", _emSupplierDm.ForeignKeyFieldName, supplierId);
                }
            }

            // Populate Manufacturer from UI control
            if (ManufacturerField != null)
            {
                int manufacturerId = WebUtils.GetValueFromControlAsInt(ManufacturerField);

                if (manufacturerId != 0)
                {
                    if (sb.Length > 0)
                        sb.Append(" and ");
                    sb.AppendFormat("{0}={1}", _emManufacturerDm.ForeignKeyFieldName, manufacturerId);
                }
            }

            // Populate Price from UI control
            if (PriceField != null)
            {
                string price = WebUtils.GetValueFromControlAsString(PriceField);
                if (!string.IsNullOrEmpty(price))
                {
                    if (sb.Length > 0)
                        sb.Append(" and ");
                    // Price and product values are strings, so they are quoted and have their
                    // quotes doubled, unlike the numeric clauses above.
                    sb.AppendFormat("{0}='{1}'", _emPriceDm.KeyFieldName, price.Replace("'", "''"));
                }
            }

            // Populate Product from UI control
            if (ProductField != null)
            {
                string productId = WebUtils.GetValueFromControlAsString(ProductField);
                if (!string.IsNullOrEmpty(productId))
                {
                    if (sb.Length > 0)
                        sb.Append(" and ");
                    sb.AppendFormat("{0}='{1}'", _emProductDm.ForeignKeyFieldName, productId.Replace("'", "''"));
                }
            }

            // With no filter chosen, the manager's default filter is used instead. If that is
            // empty too, FilterExpressions keeps whatever value it already had.
            if (sb.Length == 0)
                sb.Append(Em.DefaultFilterExpressions);

            if (sb.Length > 0)
                FilterExpressions = sb.ToString();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The getters are private, so the page can only assign these controls. Any left null are
        /// skipped both when populating and when filtering.
        /// </summary>
        public DropDownList LocationField { private get; set; }
        public DropDownList ModelNoField { private get; set; }
        public DropDownList ProductCatField { private get; set; }
        public DropDownList ProductSubCatField { private get; set; }
        public DropDownList PriceField { private get; set; }
        public DropDownList ProductField { private get; set; }
        public DropDownList SupplierField { private get; set; }
        public DropDownList ManufacturerField { private get; set; }

        /// <summary>
        /// Filled in OnInit and read in SetFilterExpressions for the foreign key and key field
        /// names. Each is null when its matching control was not set.
        /// </summary>
        private EmProductCats _emProductCatDm;
        private EmProductSubCats _emProductSubCatDm;
        private EmSuppliers _emSupplierDm;
        private EmManufacturers _emManufacturerDm;
        private EmPrices _emPriceDm;
        private EmProducts _emProductDm;
        #endregion
    }
}
