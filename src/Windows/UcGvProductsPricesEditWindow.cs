/*
 * Grid windows for editing product prices, with optional dropdown filters for location, category,
 * sub-category, supplier and manufacturer. OnInit fills each dropdown the page has assigned and
 * creates the entity manager behind it before the grid base initialises. SetFilterExpressions
 * later reads those same managers for each filter's foreign key column, so it relies on OnInit
 * having run with the same fields assigned. Each chosen value adds a column=value condition joined
 * with ' and ', and an empty result falls back to the manager's default filter. Changing the
 * location rebinds the grid unless a row is being edited or inserted.
 */
using System.Web.UI.WebControls;

using FenviTec.Common.Web.UI;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Interfaces;
using FenviTec.Publisher.Data.Managers;

namespace FenviTec.Publisher.UI.Web.Windows
{
	/// <summary>
	/// TParent is the entity collection and TChild its row type, with the same constraints
	/// UcGvWindow requires.
	/// </summary>
	public class UcGvProductsEditWindowBase<TParent, TChild> : UcGvWindow<TParent, TChild>
		where TParent : IDataEntities<TChild>
		where TChild : IDataEntity
	{
		/// <summary>
		/// Managers kept from OnInit so SetFilterExpressions can read their ForeignKeyFieldName;
		/// each stays null when its dropdown was not assigned.
		/// </summary>
		private EmProductCats _emProductCatDm;
		private EmProductSubCats _emProductSubCatDm;
		private EmSuppliers _emSupplierDm;
		private EmManufacturers _emManuDm;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void OnInit(object sender, System.EventArgs e)
		{
			if (LocationField != null)
			{
				PopulateLocationDropDownList(LocationField);

				// The handler is attached on every init, since event subscriptions are not kept
				// between requests; the list is filled first.
				LocationField.SelectedIndexChanged += LocationFieldSelectedIndexChanged;
			}
			
			if (ProductCatField != null)
			{
				_emProductCatDm = new EmProductCats();
                // DropDownFirstText heads the list; SetFilterExpressions treats a selected value
                // of 0 as no filter for this field.
                PopulateDropDownListFromEntity(_emProductCatDm, null, _emProductCatDm.IdFieldName, _emProductCatDm.TextFieldNames, ProductCatField, DropDownFirstText);
			}
			
			if (ProductSubCatField != null)
			{
				_emProductSubCatDm = new EmProductSubCats();
				PopulateDropDownListFromEntity(_emProductSubCatDm, null, _emProductSubCatDm.IdFieldName, _emProductSubCatDm.TextFieldNames, ProductSubCatField, DropDownFirstText);
			}
			
			if (SupplierField != null)
			{
				_emSupplierDm = new EmSuppliers();
				PopulateDropDownListFromEntity(_emSupplierDm, null, _emSupplierDm.IdFieldName, _emSupplierDm.TextFieldNames, SupplierField, DropDownFirstText);
			}
			
			if (ManufacturerField != null)
			{
				_emManuDm = new EmManufacturers();
				PopulateDropDownListFromEntity(_emManuDm, null, _emManuDm.IdFieldName, _emManuDm.TextFieldNames, ManufacturerField, DropDownFirstText);
			}

			// The dropdowns are filled before the grid base initialises, so they already hold
			// their items when it runs.
			base.OnInit(sender, e);
		}

		/// <summary>
        /// When the Location DropDownList selected index is changed refreshes the GridView.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LocationFieldSelectedIndexChanged(object sender, System.EventArgs e)
		{
			var editMode = false;

			// Rebinding would reload rows from the data source and drop unsaved edits, so any row
			// in Edit or Insert state blocks the refresh; only these four exact RowState values
			// match, so Edit combined with another flag such as Selected does not count.
			foreach (GridViewRow row in GvControl.Rows)
			{
				// If the GridView row is in Edit/Insert mode ignore refresh and set Edit mode to true.
				if (	(row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit)) ||
                        (row.RowState == DataControlRowState.Edit) ||
                        (row.RowState == (DataControlRowState.Alternate | DataControlRowState.Insert)) ||
                        (row.RowState == DataControlRowState.Insert))
				{
					editMode = true;
				}
			}

			if (!editMode)
			{
				// DataBind reloads the rows with the current dropdown selections.
				GvControl.DataBind();
			}
		}

        /// <summary>
        /// Creates the GridView display filter expressions based on form controls and selections.
        /// </summary>
        protected override void SetFilterExpressions()
        {
            var sb = new System.Text.StringBuilder();

            // Add Location Filter Expression to the list (if it is not first dropdown index - all locations).
            if (LocationField != null)
            {
                var locationId = WebUtils.GetValueFromControlAsInt(LocationField);
                if (locationId != 0)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(" and ");
                    }
						// A fresh EmLocations is created only to read its foreign key column name,
						// because no location manager is kept from OnInit.
						var locationDm = new EmLocations();
                        sb.AppendFormat("{0}={1}", locationDm.ForeignKeyFieldName, locationId);
                }
            }

			// Add Model No Filter Expression to the list.
			if (ModelNoField != null)
			{
				var modelNo = WebUtils.GetValueFromControlAsString(ModelNoField);
				if (!string.IsNullOrEmpty(modelNo))
				{
					if (sb.Length > 0)
					{
						sb.Append(" and ");
					}
					// Single quotes are doubled to keep the value inside its literal; no wildcards
					// are added, so LIKE matches the whole value unless the value itself contains
					// % or _.
					sb.AppendFormat("{0} LIKE '{1}'", "ModelNo", modelNo.Replace("'", "''"));
				}
			}

            // Add Category Filter Expression to the list.
            if (ProductCatField != null)
            {
                var prodCatId = WebUtils.GetValueFromControlAsInt(ProductCatField);
                if (prodCatId != 0)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(" and ");
                    }
                    // _emProductCatDm is non-null here only because OnInit created it under the
                    // same ProductCatField check; assigning the field after OnInit would make this
                    // line throw.
                    sb.AppendFormat("{0}={1}", _emProductCatDm.ForeignKeyFieldName, prodCatId);
                }
            }

            // Add Sub-Category Filter Expression to the list.
            if (ProductSubCatField != null)
            {
                var prodSubCatId = WebUtils.GetValueFromControlAsInt(ProductSubCatField);
                if (prodSubCatId != 0)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(" and ");
                    }
                    sb.AppendFormat("{0}={1}", _emProductSubCatDm.ForeignKeyFieldName, prodSubCatId);
                }
            }
            
            // Add Supplier Filter Expression to the list.
            if (SupplierField != null)
            {
                var suppId = WebUtils.GetValueFromControlAsInt(SupplierField);
                if (suppId != 0)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(" and ");
                    }
                    sb.AppendFormat("{0}={1}", _emSupplierDm.ForeignKeyFieldName, suppId);
                }
            }

            // Add Manufacturer Filter Expression to the list.
            if (ManufacturerField != null)
            {
                var manuId = WebUtils.GetValueFromControlAsInt(ManufacturerField);
                if (manuId != 0)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(" and ");
                    }
                    sb.AppendFormat("{0}={1}", _emManuDm.ForeignKeyFieldName, manuId);
                }
            }
            
			// The filter expression of the current owner control.
			if (sb.Length == 0)
			{
				// Example: location 3 and supplier 7 give '<location key>=3 and <supplier key>=7';
				// with every dropdown on a 0 value and no model number the builder is empty and
				// the manager's default filter is used.
				sb.Append(Em.DefaultFilterExpressions);
			}

            // The result replaces FilterExpressions, the value UcGvWindow.OnLoad copies into the
            // data source's filter parameter.
            FilterExpressions = sb.ToString();
        }

		/// <summary>
		/// Setters are public so the page can assign controls, getters private so only this class
		/// reads them; each control is optional and a null one disables its dropdown and filter.
		/// </summary>
		public DropDownList LocationField { private get; set; }
		
		public DropDownList ModelNoField { private get; set; }
		
		public DropDownList ProductCatField { private get; set; }
		
		public DropDownList ProductSubCatField { private get; set; }

		public DropDownList SupplierField { private get; set; }
		
		public DropDownList ManufacturerField { private get; set; }

		public string PriceEditUrl { get; set; }
	}

	/// <summary>
	/// 
	/// </summary>
	public class UcGvProductsPricesEditWindow : UcGvProductsEditWindowBase<ProductsPrices, ProductsProductPrices>
	{
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void OnInit(object sender, System.EventArgs e)
		{
			// The manager and link template are set before the base chain runs, so base
			// initialisation starts with them in place.
			Em = new EmProductsPrices();

			// Filter template with a ProductID and a Code placeholder, so a linked price row is
			// identified by both values.
			LinkUrlFilterExpressions = "ProductID={0} and Code={1}";

			base.OnInit(sender, e);
		}
	}
}
