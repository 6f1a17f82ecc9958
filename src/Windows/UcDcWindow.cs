/*
 * Wires an ObjectDataSource to a data-bound form control and carries four values between requests:
 * sort expression, sort direction, filter expression and selected record id. Init reads them from
 * the query string when no record is selected, and sets the data source to pass original values on
 * update. Load hooks the select, update and insert events. Selecting sends the four values, plus
 * an optional per-person condition, to the select method; Selected decodes strings and reformats
 * dates for display; updating fills the items from the stored record. Row commands move the id and
 * redirect with the values in the query string, and ControlState packs them into one string.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using FenviTec.Common.Web.UI;
using FenviTec.Publisher.Data.Interfaces;
using FenviTec.Publisher.UI.Web.ViewsInterfaces;
using FenviTec.Common.System.String;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.Data.Managers;

namespace FenviTec.Publisher.UI.Web.Windows
{
	/// <summary>
	/// Main view container/controller for data container data bound views
	/// </summary>
	/// <typeparam name="TParent"></typeparam>
	/// <typeparam name="TChild"></typeparam>
	[DesignerCategory("Code")]
    public class UcDcWindow<TParent, TChild> : UcFormWindow
										 where TParent : IDataEntities<TChild>
										 where TChild : IDataEntity
	{
		#region Constants

		/// <summary>
		/// The old-values parameter names are the field names with this prefix, e.g. a field Name
		/// gives oldName; OnInit sets it on the data source.
		/// </summary>
		public const string OldValuesParamFormatString = "old{0}";
		/// <summary>
		/// These keys name the same values in the select input parameters, the redirect query
		/// string and the encoded control state, so renaming one changes all three.
		/// </summary>
		public const string SortExpressionKey = "SortExpression";
		public const string SortDirectionKey = "SortDirection";
		public const string FilterExpressionsKey = "FilterExpressions";
		public const string SelectedValueKey = "ID";

		// Control state separators
		private const string CsParamValSep = "|";
		/// <summary>
		/// ControlState joins name|value pairs with ";", e.g.
		/// SortExpression|Name;SortDirection|ASC;FilterExpressions|;ID|5.
		/// </summary>
		private const string CsValSep = ";";

		#endregion

		#region Private Attributes

		/// <summary>
		/// Holds the last encoded or assigned control state; DecodeControlState does nothing while
		/// it is null.
		/// </summary>
		private string _controlState;

		#endregion

		#region Constructors

		public UcDcWindow()
		{
			// A drop-down's leading placeholder uses value "0" and text "N/A" unless a derived
			// window changes them.
			DropDownFirstValue = "0";
			DropDownFirstText = "N/A";
		}

		#endregion

		#region Protected Methods

		public override void OnInit(object sender, EventArgs e)
		{
			// A positive SelectedValue set before init stops the query string from being read at
			// all, so sort, direction and filter are not taken from it either.
			if (SelectedValue <= 0)
				GetSortExpressionDirectionFiltersId();

			DefaultFilterExpressions = null;

			if (DcDataSource != null)
			{
				// CompareAllValues makes the data source hand the update both the original and the
				// new values, which DcDataSourceUpdating reads as its two input parameters.
				DcDataSource.ConflictDetection = ConflictOptions.CompareAllValues;
				DcDataSource.OldValuesParameterFormatString = OldValuesParamFormatString;
			}

			base.OnInit(sender, e);
		}

		public override void OnLoad(object sender, EventArgs e)
		{
			if (DcDataSource != null)
			{
				// The page object is rebuilt on each request, so the handlers are attached on
				// every load.
				DcDataSource.Selecting += DcDataSourceSelecting;
				DcDataSource.Selected += DcDataSourceSelected;
				DcDataSource.Updating += DcDataSourceUpdating;
				DcDataSource.Updated += DcDataSourceUpdated;
				DcDataSource.Inserted += DcDataSourceInserted;
			}

			base.OnLoad(sender, e);
		}

		protected virtual void DcDataSourceSelecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			// The filter is rebuilt first, so when Personalise is on the person condition is part
			// of the FilterExpressions sent below.
			SetFilterExpressions();

			IDictionary inParam = e.InputParameters;

			// The data source matches these entries by name, so the select method's parameters
			// must be named SortExpression, SortDirection and FilterExpressions.
			inParam[SortExpressionKey] = SortExpression;
			inParam[SortDirectionKey] = SortDirection;
			inParam[FilterExpressionsKey] = FilterExpressions;
		}

		protected void DcDataSourceSelected(object sender, ObjectDataSourceStatusEventArgs e)
		{
			// The select method must return a TChild array; a null return leaves nothing to
			// format.
			var resultsList = (TChild[])e.ReturnValue;

			if (resultsList == null)
				return;

			Type itemType = typeof(TChild);
			
		    DateTime dt;
			string formattedValue;

			// For each record in the source object
			foreach (TChild resultItem in resultsList)
			{
				// Null entries in the array are skipped.
				if (Equals(resultItem, default(TChild)))
					continue;

				foreach (PropertyInfo p in itemType.GetProperties())
				{
					// Only writable strings and dates are decoded or formatted; other values stay as they are.
					if (p.GetValue(resultItem, null) == null || !p.CanWrite || (p.PropertyType != typeof(string) && p.PropertyType != typeof(DateTime)))
						continue;

					// Test for date fields
					formattedValue = !(p.PropertyType == typeof(DateTime) && DateTime.TryParse(p.GetValue(resultItem, null).ToString(), out dt)) 
                                     ? HttpContext .Current.Server.HtmlDecode(p.GetValue(resultItem, null).ToString()) 
                                     : dt.ToString(DateFormat);

					// Strings are HTML-decoded and dates rewritten through DateFormat. For
					// example, a stored "A &amp; B" shows as "A & B", which undoes the HtmlEncode
					// done before insert and update. ChangeType turns the date text back into a
					// DateTime, so a date keeps only the parts DateFormat prints.
					if (formattedValue != null)
					{
						// This is required to avoid the annoying "Input string was not in a correct format." exception.
						p.SetValue(resultItem, Convert.ChangeType(formattedValue, p.PropertyType), null);
					}
				}
			}
		}

	    protected virtual void DcDataSourceUpdating(object sender, ObjectDataSourceMethodEventArgs e)
		{
			// Reloads the current record by SelectedValue; if it no longer exists, the posted
			// parameters are left untouched and no message is shown.
			TChild dbItm = Em.SelectChildById(SelectedValue);
            if (Equals(dbItm, default(TChild))) return;

			// The first item receives the stored record's values. In the second, null strings
			// become empty strings. Only properties named by an update parameter are touched.
			var paramItm = (TChild)e.InputParameters[0];
			var itm = (TChild)e.InputParameters[1];

			// For each update parameter - Note: this only works for a table with no primary key/s. Otherwise the GetValue(itm, null) will be empty/reset.
			foreach (Parameter param in DcDataSource.UpdateParameters)
			{
				// Now get the property of the record not the update parameters
				PropertyInfo itmProperty = dbItm.GetType().GetProperty(param.Name);
				
				// Update parameters with no matching property on the entity are skipped.
				if (itmProperty == null) continue;

				// Set the parameter itm to the original items's return value. This works around the GetValue(itm, null) Input string was not in a correct format exception
				itmProperty.SetValue(paramItm, itmProperty.GetValue(dbItm, null), null);

				// Do the old values parameter *only*
				if (itmProperty.PropertyType == typeof(string) && itmProperty.GetValue(itm, null) == null)
				{
					// If field is a string type and empty, then convert it to empty string. 
					// Originally database was designed with empty strings. However meta class uses datatables
					// so it was much easier to replace with nulls in the database.
					// This does however mean that in the following statement itmProperty.GetValue(itm, null) returns null for empty strings. Boo.
					itmProperty.SetValue(itm, string.Empty, null);
				}
			}

			// A message left by the entity manager is shown in the error label; with no message
			// the label keeps its text.
			if (string.IsNullOrEmpty(Em.Message)) return;

			ErrorContentLabel.Text = Em.Message;
		}

	    protected virtual void DcDataSourceUpdated(object sender, ObjectDataSourceStatusEventArgs e)
		{
			// Shows any entity manager message after the update has run.
			if (string.IsNullOrEmpty(Em.Message)) return;

			ErrorContentLabel.Text = Em.Message;
		}

		protected void DcDataSourceInserted(object sender, ObjectDataSourceStatusEventArgs e)
		{
			int id;

			// The insert method's return value is read as the new record id. On success the window
			// selects that id, which redirects to the select URL for it; a non-numeric return
			// stays on the page.
			if (int.TryParse(e.ReturnValue.ToString(), out id))
			{
				SelectedValue = id;
				DcControlRowCommand("Select", null);
			}
		}

		/// <summary>
		/// Derived class must call this
		/// </summary>
		/// <param name="commandName"></param>
		/// <param name="commandArgument"></param>
		public virtual void DcControlRowCommand(string commandName, string commandArgument)
		{
			// GetRedirectUrl picks the target for the command; an empty target stops here without
			// changing SelectedValue or redirecting.
			string redirect = GetRedirectUrl(commandName, commandArgument);

			if (string.IsNullOrEmpty(redirect)) return;

			// Next and Previous use the ids worked out by GetPrevAndNextId, New clears the id to
			// 0, and every other command keeps the current id.
			switch (commandName)
			{
				case "Select":
				case "Link":
					break;
				case "Next":
					SelectedValue = NextId;
					break;
				case "Previous":
					SelectedValue = PrevId;
					break;
				case "New":
					SelectedValue = 0;
					break;
			}

			// For example, target "Edit.aspx", sort "Name", direction "ASC", empty filter and id 7
			// give Edit.aspx?SortExpression=Name&SortDirection=ASC&FilterExpressions=&ID=7.
			RedirectUrl = AppendQuerystringToFilename(redirect, SortExpression, SortDirection, FilterExpressions, SelectedValue);

			// Outside a request there is no redirect. Response.Redirect with one argument ends the
			// current response, so nothing after it runs.
			if (HttpContext.Current != null && HttpContext.Current.Response != null)
				HttpContext.Current.Response.Redirect(RedirectUrl); // RedirectUrl can be modified in derived class DetailsView row command
		}

		protected void DcControlItemUpdatingInserting(object sender, IOrderedDictionary values)
		{
			DateTime dt;

			// The entries are copied into an ArrayList first because the loop writes back into the
			// same dictionary, which would otherwise break the enumeration.
			foreach (DictionaryEntry pair in new ArrayList(values))
			{
				PropertyInfo field = typeof(TChild).GetProperty(pair.Key.ToString());
				// A key with no matching TChild property gets a null type and is treated as a
				// non-date field. Non-empty values are HTML-encoded, e.g. "A & B" is stored as "A
				// &amp; B", except parsable dates on DateTime fields, which are rewritten through
				// DateFormat.
				Type fieldType = field == null ? null : field.PropertyType;

				// An empty box gives the field's empty value (null, 0, DateTime.MinValue), which the data source can convert.
				if (pair.Value != null && pair.Value.ToString().Length == 0)
				{
					((IDictionary)values)[pair.Key] = fieldType != null && fieldType.IsValueType ? Activator.CreateInstance(fieldType) : null;
				}
				else if (pair.Value != null)
				{
					// Test for date fields
					((IDictionary)values)[pair.Key] = !(fieldType == typeof(DateTime) && DateTime.TryParse(pair.Value.ToString(), out dt)) 
                                                     ? HttpContext.Current.Server.HtmlEncode(((IDictionary) values)[pair.Key].ToString()) 
                                                     : dt.ToString(DateFormat);
				}
			}
		}

		/// <summary>
		/// Sets behaviour so that the expressions are bound on selection based on the primary table id
		/// </summary>
		protected string GetLinkUrlFilterExpressions(String commandArg)
		{
			// LinkUrlFilterExpressions is a format pattern: {0} gets SelectedValue and {1} the
			// command argument. For example, "ParentID={0} and Type='{1}'" with id 3 and argument
			// "A" gives "ParentID=3 and Type='A'". With no pattern the result is null.
			if (string.IsNullOrEmpty(LinkUrlFilterExpressions)) return null;

			var result = new StringBuilder();
			result.AppendFormat(LinkUrlFilterExpressions, SelectedValue, commandArg);

			return result.ToString();
		}

		protected string AppendQuerystringToFilename
			(string filename, string sortExpression, string sortDirection, string filterExpressions, int selectedValue)
		{
			///<remarks>
			///Query string cannot be stored in view state as we set up the detail views to display new records as the form ASPX.
			///Therefore, passing via url.
			///</remarks>

			if (string.IsNullOrEmpty(filename)) return null;

			HttpServerUtility httpServerUtility = HttpContext.Current.Server;

			// The filename must not already hold a query string, since the first pair starts with
			// "?". The id is written as a plain integer and the other values are URL-encoded.
			var result = new StringBuilder(filename);
			result.AppendFormat("?{0}={1}", SortExpressionKey, httpServerUtility.UrlEncode(sortExpression));
			result.AppendFormat("&{0}={1}", SortDirectionKey, httpServerUtility.UrlEncode(sortDirection));
			result.AppendFormat("&{0}={1}", FilterExpressionsKey, httpServerUtility.UrlEncode(filterExpressions));
			result.AppendFormat("&{0}={1}", SelectedValueKey, selectedValue);

			return result.ToString();
		}

		protected virtual void SetFilterExpressions()
		{
			// Starts from the current FilterExpressions, so conditions read from the query string
			// or added on earlier selects are kept.
			var fe = new StringBuilder(FilterExpressions);

			// Personalised table access
			if (Personalise)
			{
				var authentication = new Authentication();
				// Personalised access needs a signed-in person id; an id of 0 throws instead of
				// selecting every record.
				int id = authentication.GetPersonId();

				if (id != 0)
				{
					var em = new EmPeople();

					// For example, with a foreign key field PersonID and id 12, an existing filter
					// "Active=1" becomes "Active=1 and PersonID=12". The leading " and " in the
					// check below also catches a filter that is only "PersonID=12", so the
					// condition is never added twice.
					string personFilter = string.Format("{0}={1}", em.ForeignKeyFieldName, id);

					// The filter kept from an earlier select may already end with this person's condition.
					if (!(" and " + fe).EndsWith(" and " + personFilter))
					{
						// Need empty string to query table for all records.
						if (fe.Length > 0)
							fe.Append(" and ");

						fe.Append(personFilter);
					}
				}
				else
				{
					throw new Exception("UserID cannot be found.");
				}
			}

			// The result is written back, so it also travels in the redirect query string and the
			// control state.
			FilterExpressions = fe.ToString();
		}

		protected virtual void GetSortExpressionDirectionFiltersId()
		{
			// Each value comes from the query string only while it is still empty, so values
			// already set win over the URL.
			if (string.IsNullOrEmpty(SortExpression))
				SortExpression = WebUtils.GetValueFromQueryString(SortExpressionKey);

			if (string.IsNullOrEmpty(SortDirection))
				SortDirection = WebUtils.GetValueFromQueryString(SortDirectionKey);

			if (string.IsNullOrEmpty(FilterExpressions))
				FilterExpressions = WebUtils.GetValueFromQueryString(FilterExpressionsKey);

			if (SelectedValue <= 0)
				SelectedValue = WebUtils.GetValueFromQueryStringAsInt(SelectedValueKey);
		}

		#endregion

		#region Private Methods

		private string EncodeControlState()
		{
			var sb = new StringBuilder();

			// Values are URL-encoded, so a separator inside one (the ";" of "&amp;") stays in it.
			sb.Append(SortExpressionKey).Append(CsParamValSep).Append(HttpUtility.UrlEncode(SortExpression));
			sb.Append(CsValSep).Append(SortDirectionKey).Append(CsParamValSep).Append(HttpUtility.UrlEncode(SortDirection));
			sb.Append(CsValSep).Append(FilterExpressionsKey).Append(CsParamValSep).Append(HttpUtility.UrlEncode(FilterExpressions));
			// SelectedValue is an integer and is written without encoding.
			sb.Append(CsValSep).Append(SelectedValueKey).Append(CsParamValSep).Append(SelectedValue);

			return sb.ToString();
		}

		private void DecodeControlState()
		{
			if (_controlState == null) return;

			SortedList paramList = GetControlStateParams();

			SortExpression = paramList[SortExpressionKey].ToString();
			SortDirection = paramList[SortDirectionKey].ToString();
			FilterExpressions = paramList[FilterExpressionsKey].ToString();
			SelectedValue = paramList[SelectedValueKey].ToString().ToInt32();

			// Without a data source only the four window values are restored.
			if (DcDataSource == null) return;

			// It seems the Parameters percolate down to the children! But only if declared!
			foreach (Parameter parameter in DcDataSource.SelectParameters)
			{
				// Each declared select parameter takes its default from the decoded entry of the
				// same name, e.g. a parameter named ID receives the decoded SelectedValue. So
				// every select parameter name must be one of the four keys.
				if (parameter.DefaultValue != paramList[parameter.Name].ToString())
					parameter.DefaultValue = paramList[parameter.Name].ToString();
			}
		}

		private SortedList GetControlStateParams()
		{
			var paramList = new SortedList();
			// Each pair splits at "|" and its value is URL-decoded. A pair with no "|" throws, and
			// so does a repeated name, because SortedList.Add rejects duplicate keys.
			string[] states = _controlState.Split(new[] { CsValSep }, StringSplitOptions.None);

			foreach (string state in states)
			{
				string[] nameVal = state.Split(new[] { CsParamValSep }, StringSplitOptions.None);
				paramList.Add(nameVal[0], HttpUtility.UrlDecode(nameVal[1]));
			}

			return paramList;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Optional; when it is null, the init, load and decode steps that use it are skipped.
		/// </summary>
		public ObjectDataSource DcDataSource { get; set; }

		/// <summary>
		/// Entity manager for TChild records; a derived window sets it before the base OnInit,
		/// which may use it.
		/// </summary>
		public IEmBase<TParent, TChild> Em { get; set; }

		/// <summary>
		/// Id of the current record; 0 or less means none is selected, and the details view treats
		/// 0 as a new record.
		/// </summary>
		public int SelectedValue { get; set; }

		public bool Personalise { get; set; }

		/// <summary>
		/// Target ids for the Previous and Next commands.
		/// </summary>
		public int PrevId { get; set; }

		public int NextId { get; set; }

		public string DefaultFilterExpressions { get; set; }

		public HtmlGenericControl SearchPanel { get; set; }

		public Button SearchShowButton { get; set; }

		public string SortExpression { get; set; }

		public string SortDirection { get; set; }

		public string FilterExpressions { get; set; }

		public string LinkUrlFilterExpressions { get; set; }

		/// <summary>
		/// Reading encodes the current values. Assigning stores and decodes at once, overwriting
		/// sort, direction, filter, id and the select parameter defaults.
		/// </summary>
		public string ControlState
		{
			get
			{
				_controlState = EncodeControlState();
				return _controlState;
			}
			set
			{
				_controlState = value;
				DecodeControlState();
			}
		}

		#endregion
    }
}
