/*
 * Grid window listing transaction headers, filterable by title, name, surname, location and a date
 * range, and optionally limited to the logged-in person. OnInit installs the EmTransactionHeaders
 * manager, runs the grid base initialisation and then fills the title and location dropdowns.
 * OnLoad marks both date boxes read-only in the rendered page. SetFilterExpressions joins one
 * condition per filled field with ' and ' into FilterExpressions.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;

using FenviTec.Common.Web.UI;
using FenviTec.Common.System.String;

using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;
using FenviTec.Publisher.UI.Web.Controllers;

namespace FenviTec.Publisher.UI.Web.Windows
{
	public class UcGvTransactionHeadersWindow : UcGvWindow<TransactionHeaders, TransactionHeadersTransactionHeader>
	{
		/// <summary>
		/// Defines whether the GridView shows only an individual's transactions.
		/// </summary>
		public bool Personalise { get; set; }
		/// <summary>
		/// OnLoad uses the two date boxes without a null check, so DateFromField and DateToField
		/// must be assigned before it runs.
		/// </summary>
		public DropDownList TitleField { get; set; }
		public TextBox NameField { get; set; }
		public TextBox SurnameField { get; set; }
		public DropDownList LocationField { get; set; }
		public TextBox DateFromField { get; set; }
		public TextBox DateToField { get; set; }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void OnInit(object sender, System.EventArgs e)
		{
			Em = new EmTransactionHeaders();

			base.OnInit(sender, e);

            // Populate the data filter expression dropdown list fields from their data sources.
			PopulateTitleDropDownList(TitleField);
			PopulateLocationDropDownList(LocationField);
        }

		public override void OnLoad(object sender, System.EventArgs e)
		{
			base.OnLoad(sender, e);

			// Attach readonly attributes to the date fields.
			DateFromField.Attributes.Add("ReadOnly", "true");
			DateToField.Attributes.Add("ReadOnly", "true");
		}

		/// <summary>
		/// 
		/// </summary>
		protected override void SetFilterExpressions()
		{
			var sb = new StringBuilder();

			// If this is a personal GridView only show the Logged In person's records.
			if (Personalise)
			{
				var auth = new Authentication();
				var personId = auth.GetPersonId();
				// With Personalise on, a person id of 0 stops filtering with an exception instead
				// of listing every person's transactions.
				if (personId != 0)
				{
					sb.AppendFormat("PersonID={0}", personId);
				}
				else
				{
					throw new Exception("UserID cannot be found.");
				}

			}

			// Populate the filter conditions fields.
			var title = WebUtils.GetValueFromControlAsString(TitleField);
			// A title value of "0" counts the same as no title chosen.
			if (!string.IsNullOrEmpty(title) && title != "0")
			{
				if (sb.Length > 0)
				{
					sb.Append(" and ");
				}
				sb.AppendFormat("Title = {0}", title);
			}

			var name = WebUtils.GetValueFromControlAsString(NameField);
			if (!string.IsNullOrEmpty(name))
			{
				if (sb.Length > 0)
				{
					sb.Append(" and ");
				}
				// Name and surname are exact matches; doubling single quotes keeps the text inside
				// its literal, so a'b becomes 'a''b'.
				sb.AppendFormat("Name = '{0}'", name.Replace("'", "''"));
			}

			var surname = WebUtils.GetValueFromControlAsString(SurnameField);
			if (!string.IsNullOrEmpty(surname))
			{
				if (sb.Length > 0)
				{
					sb.Append(" and ");
				}
				sb.AppendFormat("Surname = '{0}'", surname.Replace("'", "''"));
			}

			var locationId = WebUtils.GetValueFromControlAsInt(LocationField);
			if (locationId != 0)
			{
				if (sb.Length > 0)
				{
					sb.Append(" and ");
				}
				sb.AppendFormat("LocationID = {0}", locationId);
			}
			
			// DateTime.MinValue is treated as no date entered and adds no condition.
			var dateFrom = GetSearchDateTimeUtcFromControl(DateFromField, DateFromKey);
			if (dateFrom != DateTime.MinValue)
			{
				if (sb.Length > 0)
				{
					sb.Append(" and ");
				}
				// The from bound is inclusive and the to bound exclusive, giving
				// 'TransactionDateTime >= from and TransactionDateTime < to', each date in its
				// default string form.
				sb.AppendFormat("TransactionDateTime >= {0}", dateFrom);
			}
			
			var dateTo = GetSearchDateTimeUtcFromControl(DateToField, DateToKey);
			if (dateTo != DateTime.MinValue)
			{
				if (sb.Length > 0)
				{
					sb.Append(" and ");
				}
				sb.AppendFormat("TransactionDateTime < {0}", dateTo);
			}
			
			// There is no default filter fallback here, so a request with no input and Personalise
			// off yields an empty filter.
			FilterExpressions = sb.ToString();
		}
	}
}
