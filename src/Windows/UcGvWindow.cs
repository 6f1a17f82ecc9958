/*
 * Base grid window that connects a GridView to the UcDcWindow data control, keeping sort, page and
 * filter state in the data source's select parameters so the data source does the sorting and
 * paging. OnInit wires the grid events and applies pager defaults from application settings.
 * OnLoad wires the optional search buttons and copies FilterExpressions into the data source. The
 * grid handlers record SelectedValue, SortExpression, SortDirection and FilterExpressions before
 * passing row commands to DcControlRowCommand. The search buttons show, hide and clear the search
 * panel, resetting the filter parameter and rebinding the grid.
 */
using System;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;

using FenviTec.Publisher.Data.Interfaces;
using FenviTec.Publisher.UI.Web.ViewsInterfaces;
using FenviTec.Common.Web.UI;
using FenviTec.Common.System.String;

namespace FenviTec.Publisher.UI.Web.Windows
{
	/// <summary>
	/// Base class for Grid View windows.
	/// </summary>
	/// <typeparam name="TParent">A DataEntities class.</typeparam>
	/// <typeparam name="TChild">A DataEntity class from the DataEntities.</typeparam>
	public abstract class UcGvWindow<TParent, TChild> : UcDcWindow<TParent, TChild>, IGridViewUc<TParent, TChild>
		where TParent : IDataEntities<TChild>
		where TChild : IDataEntity
	{
	    /// <summary>
	    /// The pager captions use HTML entities so the angle brackets show as text in the rendered
	    /// links.
	    /// </summary>
	    private const string DefaultFirstPageText = "&lt;&lt; First";
        private const string DefaultLastPageText = "Last &gt;&gt;";
        private const string DefaultPreviousPageText = "&lt; Prev ";
        private const string DefaultNextPageText = "Nxt &gt;";

		/// <summary>
		/// Defines the Total number or records shown by a GridView Page.
		/// </summary>
        private readonly int _defaultPageSize;

		/// <summary>
		/// Defines the Total number of Page numbers shown on a grid view's pager.
		/// </summary>
        private readonly int _defaultPageButtonCount;

	    /// <summary>
	    /// Example: PageIndex 1 of 5 pages renders 'Page 2/5', since PageIndex counts from zero.
	    /// </summary>
	    private const string PageNoStyle = "Page {0}/{1}";

		/// <summary>
		/// Defines the Default Constructor.
		/// </summary>
		protected UcGvWindow()
		{
		    // Load Default GridView parameters from Web.Config file.
			_defaultPageSize = ConfigurationManager.AppSettings["GridViewPageSize"].ToInt32();
			// Both values are only applied in OnInit, and only while the grid still holds the
			// default of 10.
			_defaultPageButtonCount = ConfigurationManager.AppSettings["GridViewPageButtonCount"].ToInt32();
		}

        /// <summary>
        /// Fires the control's components Init events and sets parameters.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnInit(Object sender, EventArgs e)
        {
			base.OnInit(sender, e);

		    // A window without a grid keeps the base data control behaviour but gets no grid
		    // events or pager setup; when a grid is present, its handlers are attached on every
		    // init because subscriptions are not kept between requests.
		    if (GvControl == null)
			{
				return;
			}

			// Link the GridView Control Events to methods.
			GvControl.RowCreated += GvControlRowCreated;
			GvControl.RowUpdating += GvControlRowUpdating;
			GvControl.Sorting += GvControlSorting;
			GvControl.RowCommand += GvControlRowCommand;
			GvControl.SelectedIndexChanging += GvControlSelectedIndexChanging;
			GvControl.DataBound += GvControlDataBound;

			if (GvControl.AllowPaging)
			{
				// Initialise GridView pager links.
				GvControl.PagerSettings.Mode = PagerButtons.NumericFirstLast;
				GvControl.PagerSettings.FirstPageText = DefaultFirstPageText;
                GvControl.PagerSettings.LastPageText = DefaultLastPageText;
				GvControl.PagerSettings.PreviousPageText = DefaultPreviousPageText;
				GvControl.PagerSettings.NextPageText = DefaultNextPageText;

		        // If PageSize hasn't been set use global setting.
				if (GvControl.PageSize == 10)
				{
					// 10 is the GridView's built-in PageSize default, so an explicit 10 in markup
					// is also replaced by the GridViewPageSize setting.
					GvControl.PageSize = _defaultPageSize;
				}

				// If the PageButtonCount value hasn't been set use global setting.
				if (GvControl.PagerSettings.PageButtonCount == 10)
				{
					// The same rule applies to PageButtonCount, whose built-in default is also 10.
					GvControl.PagerSettings.PageButtonCount = _defaultPageButtonCount;
				}
			}
        }

        /// <summary>
        /// Fires the control's components Load events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnLoad(Object sender, EventArgs e)
		{
			// Loads Search Button Events method.
			if (SearchShowButton != null)
			{
				// Each search button is optional; a missing one simply gets no handler, and all
				// are wired before base.OnLoad runs.
				SearchShowButton.Click += SearchShowClick;
			}

			if (SearchCancelButton != null)
			{
				SearchCancelButton.Click += SearchCancelClick;
			}

			if (SearchClearButton != null)
			{
				SearchClearButton.Click += SearchClearClick;
			}

			if (SearchSubmitButton != null)
			{
				SearchSubmitButton.Click += SearchSubmitClick;
			}

			base.OnLoad(sender, e);

			// The data source's view state, loaded after the control state, put back the previous request's filter.
			DcDataSource.SelectParameters[FilterExpressionsKey].DefaultValue = FilterExpressions;
		}

		/// <summary>
		/// Checks if the GridViewRow Sorting Control is in Edit/Insert mode and sets regular expressions for validation.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void GvControlRowCreated(Object sender, GridViewRowEventArgs e)
		{
			// If the GridView row is in Edit/Insert mode set the regular expr values.
		    if (	(e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit)) ||
                    (e.Row.RowState == DataControlRowState.Edit) ||
                    (e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Insert)) ||
                    (e.Row.RowState == DataControlRowState.Insert))
		    {
		        // Only rows rendering editors get the validation expressions; the four values
		        // cover Edit and Insert on normal and alternating rows, and other combinations
		        // such as Edit with Selected are not matched.
		        SetRegularExpressions(e.Row);
		    }
		}

		/// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void GvControlRowUpdating(Object sender, GridViewUpdateEventArgs e)
		{
			// NewValues is passed as the same dictionary object, so changes made by
			// DcControlItemUpdatingInserting become the values the update uses.
			DcControlItemUpdatingInserting(sender, e.NewValues);
		}

		/// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void GvControlSorting(Object sender, GridViewSortEventArgs e)
		{
			// Set the direction and/or column expression to sort the GridView by.
			if (SortExpression != null && SortExpression == e.SortExpression)
			{
			    // Example: sorting by Name twice gives Ascending then Descending, and then sorting
			    // by Price switches to Price Ascending; the direction is kept as text, so these
			    // exact strings must be used.
			    SortDirection = SortDirection == "Ascending" ? "Descending" : "Ascending";
			}
			else
			{
			    SortExpression = e.SortExpression;
				SortDirection = "Ascending";
			}

			// Set the Select Paramters so that the Sort Expression and Direction are sorted.
			DcDataSource.SelectParameters[SortExpressionKey].DefaultValue = SortExpression;
			// Both parameters are set before the sort is cancelled, so the next select reads the
			// new column and direction.
			DcDataSource.SelectParameters[SortDirectionKey].DefaultValue = SortDirection;

			// Cancel the sort to ensure that the DataSource does datapaging and sorting.
			e.Cancel = true;
		}

		/// <summary>
		/// Sets the Session SelectedValue variable so that we know what GridView Row is being Commanded.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void SetSelectedValueFromRowCommand(Object sender, GridViewCommandEventArgs e)
		{
			// Ensure that the Sender is the Main GridView and not another control within the GridView.
			GridView gridView = (GridView)sender;
			// Both casts throw if the sender is not a GridView or the command source is not a
			// Control.
			Control commandSourceControl = (Control) e.CommandSource;

			// Check commandSource control is the NamingContainer.
			if (commandSourceControl.NamingContainer.GetType() != typeof(GridViewRow))
			{
				// The type check is exact, so only controls whose naming container is the row
				// itself are handled; a control inside another naming container within the row is
				// ignored.
				return;
			}

			// Ok this row is the commandSource NamingContainer.
			GridViewRow row = (GridViewRow)commandSourceControl.NamingContainer;

			// Check the Datakeys and Row are not Null.
			if (gridView.DataKeys == null || row == null)
			{
				return;
			}

			// Check the row index is in bound and get the corresponding DataKey value.
			if (row.DataItemIndex < 0 || row.DataItemIndex >= gridView.DataKeys.Count)
			{
				return;
			}

			// An out-of-range index or a null key returns without touching SelectedValue.
			if (gridView.DataKeys[row.DataItemIndex] == null || gridView.DataKeys[row.DataItemIndex].Value == null)
			{
				return;
			}

			// Save the T1 Selected Value as a Session variable.
			int selectedValue;
			// The key is parsed from its string form, so an integer key or a numeric string works;
			// any other key leaves SelectedValue as it was.
			if (Int32.TryParse(gridView.DataKeys[row.DataItemIndex].Value.ToString(), out selectedValue))
			{
				SelectedValue = selectedValue;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public virtual void GvControlRowCommand(Object sender, GridViewCommandEventArgs e)
		{
			// Set the Selected Value based on GridView Row link selection (if not a New,
            // Edit, Cancel, Page or Sort command).
			if (e.CommandName != "New" && 
                e.CommandName != "Edit" && 
                e.CommandName != "Cancel" && 
                e.CommandName != FormCommand.Page &&
                e.CommandName != FormCommand.Sort)
            {
                // Commands other than New, Edit, Cancel, Page and Sort, such as Select, Link or
                // Next, record the clicked row's key first.
                SetSelectedValueFromRowCommand(sender, e);
            }

			// Build the filter expressions based on any url link parameters.
            if (e.CommandName == "Link" && !string.IsNullOrEmpty(LinkUrl))
            {
                // CommandArgument is cast to string, so Link buttons must carry a string argument
                // or none.
                FilterExpressions = GetLinkUrlFilterExpressions((string)e.CommandArgument);
            }

			// Deal with New, Page, Next, Previous and Link commands.
            // -    can't use Page which is a standard GridView command when GV AllowPaging = true so
            //      a new New, Next, Previous and Link commands have to be defined.
			if (e.CommandName == "New" || 
                e.CommandName == "Next" || 
                e.CommandName == "Previous" || 
                e.CommandName == "Link" || 
                e.CommandName == "Exit")
			{
				// By this point SelectedValue and any Link filter are already set, so
				// DcControlRowCommand sees them.
				DcControlRowCommand(e.CommandName, (string)e.CommandArgument);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void GvControlSelectedIndexChanging(Object sender, GridViewSelectEventArgs e)
		{
			GridView gridView = (GridView)sender;

			if (gridView == null || gridView.DataKeys == null || gridView.DataKeys[e.NewSelectedIndex] == null)
			{
				// A missing grid or key collection ends the selection without firing any command.
				return;
			}

			// Save the selected gridview's datakey value.
			SelectedValue = (int) gridView.DataKeys[e.NewSelectedIndex][GvControl.DataKeyNames[0]];

			// Save the gridview's filter and sorted expressions.
			SortExpression = DcDataSource.SelectParameters[SortExpressionKey].DefaultValue;
			// Sort and filter are read back from the data source parameters, where the sort
			// handler and OnLoad last wrote them, so they are current before the Select command
			// runs.
			SortDirection = DcDataSource.SelectParameters[SortDirectionKey].DefaultValue;
			FilterExpressions = DcDataSource.SelectParameters[FilterExpressionsKey].DefaultValue;

			// Fire the DataControl 'Select' row command.
			DcControlRowCommand("Select", null);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GvControlDataBound(Object sender, EventArgs e)
		{
			// Add Page No to the last header cell if it is empty.
			if (GvControl.HeaderRow != null)
			{
				// The page label goes in the last header cell only when it has no caption; an
				// empty header cell renders as &nbsp;, hence the second test.
				TableCell tableCell = GvControl.HeaderRow.Cells[GvControl.HeaderRow.Cells.Count-1];
				if (tableCell != null)
				{
					if (string.IsNullOrEmpty(tableCell.Text) || tableCell.Text.Equals("&nbsp;"))
					{
						tableCell.Text = string.Format(PageNoStyle, GvControl.PageIndex + 1, GvControl.PageCount);
					}
				}
			}
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SearchShowClick(Object sender, EventArgs e)
		{
			ToggleSearchPanel();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SearchSubmitClick(Object sender, EventArgs e)
		{
			// Rebind GridView and update search result.
			GvControl.DataBind();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SearchClearClick(Object sender, EventArgs e)
		{
			CancelSearch();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SearchCancelClick(Object sender, EventArgs e)
		{
			// Clear resets the search but leaves the panel open; Cancel also resets and then hides
			// the panel and shows the Show button again.
			CancelSearch();

			ToggleSearchPanel();
		}

		/// <summary>
		/// 
		/// </summary>
		private void CancelSearch()
		{
			// Clear form controls, reset data source and rebind to refresh display.
			ClearFormControls(SearchPanel);

			// The filter parameter is reset to DefaultFilterExpressions before the rebind, so the
			// cleared controls and the shown rows agree.
			DcDataSource.SelectParameters[FilterExpressionsKey].DefaultValue = DefaultFilterExpressions;
			
			// Rebind GridView and update search result.
			GvControl.DataBind();
		}

		/// <summary>
		/// 
		/// </summary>
		private void ToggleSearchPanel()
		{
			if (SearchPanel != null)
			{
				// Panel and Show button flip together, so while the panel is visible the Show
				// button is hidden, provided they start in opposite states.
				SearchPanel.Visible = !SearchPanel.Visible;
			}

			if (SearchShowButton != null)
			{
				SearchShowButton.Visible = !SearchShowButton.Visible;
			}
		}

		/// <summary>
		/// The search 'to' date moved on by one day.
		/// </summary>
		/// <param name="searchDateTo"></param>
		/// <returns>The next day's date as a string, or null.</returns>
		protected string GetSearchDateTo(string searchDateTo)
		{
			// Null or empty input returns null.
			if (!string.IsNullOrEmpty(searchDateTo))
			{
				// Patch to make the search 'up to' a date inclusive of the last day.
				var dateTo = Convert.ToDateTime(searchDateTo);
				// Example: midnight on the 14th becomes midnight on the 15th, so a '< to' filter
				// includes the whole 14th; Convert.ToDateTime throws FormatException on text it
				// cannot parse, and parsing and the returned string both follow the current
				// culture.
				dateTo = dateTo.AddDays(1);

				return dateTo.ToString();
			}

			return null;
		}

		/// <summary>
		/// Defines the Gridview control.
		/// </summary>
		public GridView GvControl { get; set; }
        
		/// <summary>
		/// Defines the Search Cancel button.
		/// </summary>
		public Button SearchCancelButton { get; set; }

		/// <summary>
		/// Defines the Search Clear button.
		/// </summary>
		public Button SearchClearButton { get; set; }

		/// <summary>
		/// Defines the Search Submit button.
		/// </summary>
		public Button SearchSubmitButton { get; set; }

	}
}
