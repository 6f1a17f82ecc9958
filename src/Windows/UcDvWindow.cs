/*
 * Adds DetailsView handling on top of the data-container window, showing one record at a time.
 * Init hooks the details view's events and, with no record selected, switches to insert mode with
 * a new id from the entity manager. It then finds the previous and next ids in the sorted,
 * filtered list. Each created item binds controls to same-named properties and, in edit or insert
 * mode, fills the drop-downs. Updating adds missing update parameters for editable fields, and
 * most commands become redirects through the base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq;
using FenviTec.Publisher.Data.Interfaces;
using FenviTec.Publisher.UI.Web.ViewsInterfaces;

namespace FenviTec.Publisher.UI.Web.Windows
{
    /// <summary>
    /// Main view container/controller for DetailsView data bound views
    /// </summary>
    /// <typeparam name="TParent"></typeparam>
    /// <typeparam name="TChild"></typeparam>
    [DesignerCategory("Code")]
    public class UcDvWindow<TParent, TChild> : UcDcWindow<TParent, TChild>, IDetailsViewUc<TParent, TChild>
		where TParent : IDataEntities<TChild>
		where TChild : IDataEntity
	{
		#region Constants

		private const string DefaultEmptyDataText = "No records found.";

		#endregion

		#region Public Properties

		public DetailsView DvControl { get; set; }

		public Button EditButton { get; set; }

		public Button CancelEditButton { get; set; }

		public Button PrevButton { get; set; }

		public Button NextButton { get; set; }

		#endregion

		#region Public Methods

		public override void OnInit(object sender, EventArgs e)
		{
			base.OnInit(sender, e);

			// Without a details view, only the base setup runs; events, insert mode and the
			// previous and next ids are all skipped.
			if (DvControl == null) return;

			DvControl.ItemCreated += DvControlItemCreated;
			DvControl.ItemCommand += DvControlItemCommand;
			DvControl.ItemUpdating += DvControlItemUpdating;
			DvControl.ItemInserting += DvControlItemInserting;

			DvControl.EmptyDataText = DefaultEmptyDataText;

			// Start with insertable record
			if (DvControl != null && SelectedValue <= 0 && DvControl.CurrentMode != DetailsViewMode.Insert)
			{
				// SelectedValue then holds the id the entity manager gives for a new record, and
				// that id goes into the list search below.
				DvControl.ChangeMode(DetailsViewMode.Insert);
				SelectedValue = Em.GetNewRecordId();
			}

			GetPrevAndNextId();
		}

		public override void OnLoad(object sender, EventArgs e)
		{
			base.OnLoad(sender, e);

			// NextUrl defaults to this page's own path, and ReturnUrl to the referring page with
			// its query string, each only when not already set.
			if (string.IsNullOrEmpty(NextUrl))
				NextUrl = HttpContext.Current.Request.FilePath;

			if (string.IsNullOrEmpty(ReturnUrl) && HttpContext.Current.Request.UrlReferrer != null)
				ReturnUrl = HttpContext.Current.Request.UrlReferrer.PathAndQuery;
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// If SelectedValue == 0, assume a new record and so insert
		/// </summary>
		protected override void DcDataSourceSelecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			// This never calls the base, so no sort or filter is sent. With id 0 the declared
			// parameters pass as they are.
			if (SelectedValue == 0)
				return;

			// For example, an ID entry of 7 with SelectedValue 7 is left alone. Otherwise all
			// parameters are replaced by a single ID entry, so the select method must take one
			// parameter named ID.
			if (e.InputParameters[SelectedValueKey] != null && 
                (int)e.InputParameters[SelectedValueKey] == SelectedValue) return;

			IDictionary inParam = e.InputParameters;

			inParam.Clear();
			inParam.Add(SelectedValueKey, SelectedValue.ToString());
		}

		/// <summary>
		/// For each visible and insertable field then add to the update params, if it was not done already by declaration
		/// </summary>
		protected override void DcDataSourceUpdating(object sender, ObjectDataSourceMethodEventArgs e)
		{
			// A field counts as editable when it is visible in both views and not read-only; a
			// template field also needs an edit template.
			foreach (DataControlField field in DvControl.Fields)
			{
				// Add any new parameters to the objectDataSource
				if (field.Visible && field.InsertVisible &&
					!(field.GetType() == typeof(BoundField) && ((BoundField)field).ReadOnly) &&
					!(field.GetType() == typeof(CheckBoxField) && ((CheckBoxField)field).ReadOnly) &&
                    !(field.GetType() == typeof(TemplateField) && ((TemplateField)field).EditItemTemplate == null))
				{
					// The data field name comes from SortExpression, else HeaderText, and for
					// bound and checkbox fields from DataField.
					string dataField = string.IsNullOrEmpty(field.SortExpression) ? field.HeaderText : field.SortExpression;

					if (field.GetType() == typeof(BoundField))
					{
						dataField = ((BoundField)field).DataField;
					}
					else if (field.GetType() == typeof(CheckBoxField))
					{
						dataField = ((CheckBoxField)field).DataField;
					}

					// A fresh TChild is only used to check that the property exists; if creation
					// gives the default value, the parameter is added without that check.
					var itm = Activator.CreateInstance<TChild>();

					// Add Update Parameter
					if (!string.IsNullOrEmpty(dataField) && DcDataSource.UpdateParameters[dataField] == null)
					{
						// Each parameter is added once with a null default, and the base method
						// then fills it from the stored record.
						if (Equals(itm, default(TChild)) || itm.GetType().GetProperty(dataField) != null)
							DcDataSource.UpdateParameters.Add(dataField, null);
					}
				}
			}

			// Runs after the loop so the added parameters are part of the base copy.
			base.DcDataSourceUpdating(sender, e);
		}

		protected virtual void DvControlItemCreated(object sender, EventArgs e)
		{
			// Fill in controls
			AssignControlsToProperties(DvControl);

			// Foreign key labels are filled only in read-only mode, and drop-downs only in edit
			// and insert mode.
			if (DvControl.CurrentMode == DetailsViewMode.ReadOnly)
				PopulateSelectedForeignValues();

			if ((DvControl.CurrentMode == DetailsViewMode.Edit) | (DvControl.CurrentMode == DetailsViewMode.Insert))
			{
				// Manage calendarextender text for IE7 / 8
				SetCalendarExtenderFieldsReadOnly(DvControl);

				// Populate from DB values
				PopulateDropDownsFromFormVals(DvControl);

				// Populate from Entity Managers
				PopulateDropDownsFromEntityManagers();

				// Populate from previous values
				AddValuesToDropDowns(DvControl);

				// Set regular expressions 
				SetRegularExpressions(DvControl);
			}

			// With validation off, Cancel can leave a form whose inputs are invalid.
			if (CancelEditButton != null)
				CancelEditButton.CausesValidation = false;
		}

		protected virtual void DvControlItemUpdating(object sender, DetailsViewUpdateEventArgs e)
		{
			DcControlItemUpdatingInserting(sender, e.NewValues);
		}

		protected virtual void DvControlItemInserting(object sender, DetailsViewInsertEventArgs e)
		{
			DcControlItemUpdatingInserting(sender, e.Values);
		}

		protected void DvControlItemCommand(object sender, DetailsViewCommandEventArgs e)
		{
			if (e.CommandName == "New" || 
                e.CommandName == FormCommand.Insert || 
                e.CommandName == FormCommand.Update || 
                e.CommandName == "Edit")
				return; // New/Insert/Edit already have button clicks assigned in designer file

			// Cancel creation of new if orig selected value is empty or was new
			if (e.CommandName == "Cancel")
				if (DvControl.CurrentMode == DetailsViewMode.Insert || SelectedValue == 0)
					SelectedValue = PrevId;

			// Cancelling an insert, or cancelling with no record, goes to PrevId. A new id is not
			// in the list, so PrevId is then the last record and Cancel lands there.
			DcControlRowCommand(e.CommandName, (string)e.CommandArgument);
		}

		/// <summary>
		/// Assign web form controls to their properties defined/declared in the derived class.
		/// Recusively populates the controls on a Control container 
		/// </summary>
		private void AssignControlsToProperties(Control control)
		{
			if (control == null) return;

			foreach (Control c in control.Controls)
			{
				// A control matches only when its direct base type is one of these four, so a
				// subclass of TextBox or DropDownList is not matched. The property must also have
				// the control's exact type.
				if (c.GetType().BaseType == typeof(WebControl) ||
                    c.GetType().BaseType == typeof(ListControl) ||
                    c.GetType().BaseType == typeof(BaseValidator) || 
                    c.GetType().BaseType == typeof(BaseCompareValidator))
				{
					var webControl = (WebControl)c;
					if (webControl.ID != null)
					{
						// The property is looked up on the runtime type, so public properties of
						// derived windows such as ProductNameField are found.
						PropertyInfo prop = GetType().GetProperty(webControl.ID);
						if (prop != null && c.GetType() == prop.PropertyType)
							prop.SetValue(this, webControl, null);
					}
				}

				if (c.Controls.Count > 0)
				{
					// Recurses because details view rows and templates nest controls.
					AssignControlsToProperties(c);
				}
			}
		}

		/// <summary>
		/// Populates any dropdownlists from an objectdatasource. This one needs to be implemented in derived classes
		/// </summary>
		protected virtual void PopulateSelectedForeignValues()
		{
			// To be implemented in derived class.
		}

		/// <summary>
		/// Populates any dropdownlists from an Entity Manager. This one needs to be implemented in derived classes
		/// </summary>
		protected virtual void PopulateDropDownsFromEntityManagers()
		{
			// To be implemented in derived class.
		}

		protected virtual void AddValuesToDropDowns(Control control)
		{
			if (control == null || control.Controls.Count == 0) return;

			foreach (Control c in control.Controls)
			{
				#region DropDownList

				if (c.GetType() == typeof(DropDownList))
				{
					var ddl = (DropDownList)c;
					
					// A blank first item is inserted unless the list already has an item with
					// value "" or "0", so a list with a "0" placeholder does not get a second one.
					if (ddl.Items.FindByValue(string.Empty) == null)
						if (ddl.Items.FindByValue("0") == null)
							ddl.Items.Insert(0, new ListItem(DropDownFirstText, string.Empty));

					if (DvControl.DataItem == null) continue;

					// Populates the dropdown lists from previous/current values
					string fieldName = ddl.ID.Substring(0, ddl.ID.IndexOf(FieldSuffix));
					// The property name is the ID before FieldSuffix, e.g. ManufacturerIDField
					// gives ManufacturerID when the suffix is "Field".
					PropertyInfo prop = DvControl.DataItem.GetType().GetProperty(fieldName);

					// A drop-down whose name has no matching property on the bound item throws.
					if (prop == null)
						throw new Exception(string.Format("Field name {0} does not exist in the data set. \r\n                Check the bound field names match the data set field names.", fieldName));

					object val = prop.GetValue(DvControl.DataItem, null);
					if (val == null || string.IsNullOrEmpty(val.ToString())) continue;

					// The record's current value is added when missing, with the value as its
					// text, so a value no longer in the lookup list still shows.
					if (ddl.Items.FindByValue(val.ToString()) == null)
						ddl.Items.Add(new ListItem(val.ToString()));
				}

				#endregion

				AddValuesToDropDowns(c);
			}
		}

		#endregion

        private void GetPrevAndNextId()
        {
            // Both start at the current id, so with no records found, Previous and Next stay on
            // it.
            PrevId = SelectedValue;
            NextId = SelectedValue;

            TChild[] items = Em.Select(SortExpression, SortDirection, FilterExpressions);

            if (items == null) return;

            var resultList = new List<TChild>(items);

            if (resultList.Count == 0) return;

            // Using the resultList instead of the items array is required to use the FindIndex method. 
            int index = resultList.FindIndex(c => c.ID == SelectedValue);

            // Navigation wraps around. With ids [3,5,9] and 3 selected, PrevId is 9 and NextId is
            // 5; with 9 selected, PrevId is 5 and NextId is 3.
            if (index >= 0)
            {
                PrevId = index == 0 ? resultList[resultList.Count - 1].ID : resultList[index - 1].ID;
                NextId = index + 1 < resultList.Count ? resultList[index + 1].ID : resultList[0].ID;
                return;
            }

            // Else deleted record maybe the first or last, so set prev and next to first or last
            PrevId = resultList[resultList.Count - 1].ID;
            NextId = resultList[0].ID;
        }
	}
}
