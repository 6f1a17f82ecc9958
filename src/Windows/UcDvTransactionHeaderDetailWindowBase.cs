/*
 * A generic detail window for one transaction header that also shows that header's lines in a grid
 * with running totals. OnLoad attaches handlers so the grid's ObjectDataSource selects through
 * GvType, sorted by its ordinal field and filtered to the current header's InvoiceNo.
 * SetFilterExpressions builds that filter and is called on every select. The shared _totalUnits
 * and _totalPrice fields are summed as data rows are bound and written into the footer.
 * PopulateSelectedForeignValues fills the organisation and person labels from the header's ID
 * fields, and PopulateDropDownsFromEntityManagers fills the matching edit lists.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlTypes;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq;
using System.Text;
using FenviTec.Common.Web.UI;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Interfaces;
using FenviTec.Publisher.Data.Managers;
using FenviTec.Publisher.Common;

namespace FenviTec.Publisher.UI.Web.Windows
{
    public class UcDvTransactionHeaderDetailWindowBase<TParent, TChild, TDetailParent, TDetailChild> : UcDvWindow<TParent, TChild>
    where TParent : ITransactionHeaders<TChild>
    where TChild : ITransactionHeadersTransactionHeader
    where TDetailParent : IDataEntities<TDetailChild>
    where TDetailChild : IDataEntity
    {
        private const string TotalUnitsLabel = "TotalUnitsLabel";
        private const string TotalAmountLabel = "TotalAmountLabel";

        /// <summary>
        /// The totals are never reset, so each instance relies on the grid being
        /// bound once; a second bind on the same instance adds to the earlier sums.
        /// </summary>
        private decimal _totalPrice;
        private decimal _totalUnits;
        private string _linesFilterExpressions;

        public UcDvTransactionHeaderDetailWindowBase()
        {
            _totalPrice = 0;
        }

        #region Properties

        public DropDownList TranStatusIDField { get; set; }
        public Label TransStatusLabel { get; set; }

        public TextBox TransactionDateField { get; set; }
        public Label TransactionDateLabel { get; set; }

        public TextBox StartDateField { get; set; }
        public Label StartDateLabel { get; set; }

        public DropDownList OrgIDField { get; set; }
        public Label OrgLabel { get; set; }

        public DropDownList PersonIDField { get; set; }
        public Label PersonLabel { get; set; }

        public DropDownList DelOrgIDField { get; set; }
        public Label DelOrgLabel { get; set; }

        public DropDownList DelPersonIDField { get; set; }
        public Label DelPersonLabel { get; set; }

        public ObjectDataSource GvDataSource { get; set; }
        public GridView GvControl { get; set; }

        /// <summary>
        /// Must be set before the grid binds: it is the object the data source selects from, and
        /// its key, ordinal and sort values shape the query.
        /// </summary>
        public IEmBase<TDetailParent, TDetailChild> GvType;

        #endregion

        #region IWindowPageBase members

        /// <summary>
        /// Handlers are attached before base.OnLoad runs, so they are in place for any binding that
        /// the base load may trigger. Each control is optional and is wired only when the page has
        /// set it.
        /// </summary>
        public override void OnLoad(object sender, EventArgs e)
        {
            if (GvDataSource != null)
            {
                GvDataSource.ObjectCreating += GvDataSourceObjectCreating;
                GvDataSource.Selecting += GvDataSourceObjectSelecting;
            }

            if (GvControl != null)
            {
                GvControl.RowDataBound += GridViewRowDataBound;
                GvControl.RowCommand += GvControlRowCommand;
            }

            base.OnLoad(sender, e);
        }
        #endregion

        #region Event handlers
        protected override void PopulateSelectedForeignValues()
        {
            // An unknown SelectedValue yields the default TChild. The method then returns early
            // and leaves all four labels unchanged.
            TChild parentItem = Em.SelectChildById(SelectedValue);
            if (Equals(parentItem, default(TChild)))
                return;

            // Populate Organisation
            if (OrgLabel != null)
            {
                // The header's OrgID, PersonID, DelOrgID and DelPersonID are each looked up
                // through a fresh manager. A label is only overwritten when the lookup finds a
                // row.
                var organisationManager = new EmBase<Organisations, OrganisationsOrganisation>();
                OrganisationsOrganisation orgItem = organisationManager.SelectChildById(parentItem.OrgID);

                if (orgItem != null)
                    OrgLabel.Text = orgItem.OrganisationName;
            }

            // Populate Person
            if (PersonLabel != null)
            {
                var personManager = new EmBase<People, PeoplePerson>();
                PeoplePerson person = personManager.SelectChildById(parentItem.PersonID);

                if (person != null)
                    PersonLabel.Text = person.Name;
            }

            // Populate Delivery Organisation
            if (DelOrgLabel != null)
            {
                var organisationManager = new EmBase<Organisations, OrganisationsOrganisation>();
                OrganisationsOrganisation orgItem = organisationManager.SelectChildById(parentItem.DelOrgID);

                if (orgItem != null)
                    DelOrgLabel.Text = orgItem.OrganisationName;
            }

            // Populate Delivery Person
            if (DelPersonLabel != null)
            {
                var personManager = new EmBase<People, PeoplePerson>();
                PeoplePerson person = personManager.SelectChildById(parentItem.DelPersonID);

                if (person != null)
                    DelPersonLabel.Text = person.Name;
            }
        }

        protected override void PopulateDropDownsFromEntityManagers()
        {
            // Configure Organisation
            if (OrgIDField != null)
            {
                var emOrg = new EmOrganisations();
                // All four lists are filled the same way, from their own manager's id and ordinal
                // fields, with the same first entry. Only the target control differs.
                PopulateDropDownListFromEntity(emOrg, null, emOrg.IdFieldName, emOrg.OrdinalFieldName, OrgIDField, DropDownFirstText, "0");
            }

            if (DelOrgIDField != null)
            {
                var emOrg = new EmOrganisations();
                PopulateDropDownListFromEntity(emOrg, null, emOrg.IdFieldName, emOrg.OrdinalFieldName, DelOrgIDField, DropDownFirstText, "0");
            }

            // Configure Person
            if (PersonIDField != null)
            {
                var emPer = new EmPeople();
                PopulateDropDownListFromEntity(emPer, null, emPer.IdFieldName, emPer.OrdinalFieldName, PersonIDField, DropDownFirstText, "0");
            }

            if (DelPersonIDField != null)
            {
                var emPer = new EmPeople();
                PopulateDropDownListFromEntity(emPer, null, emPer.IdFieldName, emPer.OrdinalFieldName, DelPersonIDField, DropDownFirstText, "0");
            }
        }
        #endregion

        #region GridView Event handlers
        private void GvDataSourceObjectCreating(object sender, ObjectDataSourceEventArgs e)
        {
            // Handing over GvType stops the ObjectDataSource from constructing its own object, so
            // the select method runs on this configured manager instance.
            e.ObjectInstance = GvType;
        }

        private void GvDataSourceObjectSelecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // The filter is rebuilt at each select, so it follows the current SelectedValue. The
            // result goes into _linesFilterExpressions rather than the base FilterExpressions.
            SetFilterExpressions();

            IDictionary parameters = e.InputParameters;

            parameters[SortExpressionKey] = GvType.OrdinalFieldName;
            parameters[SortDirectionKey] = GvType.OrdinalSortDirection;
            parameters[FilterExpressionsKey] = _linesFilterExpressions;
        }

        protected void GridViewRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Convert.ToDecimal turns a null Units or Amount into 0. For two rows with Units 2 and
            // 3.5, _totalUnits becomes 5.5.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                _totalUnits += Convert.ToDecimal(DataBinder.Eval(e.Row.DataItem, "Units"));
                _totalPrice += Convert.ToDecimal(DataBinder.Eval(e.Row.DataItem, "Amount"));
            }

            // The footer is bound after the data rows, so the sums are complete at this point.
            // They are written with four decimals, for example 5.5 becomes "5.5000". A footer
            // without these labels is skipped.
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                var totalUnitsLabel = (Label)e.Row.FindControl(TotalUnitsLabel);
                if (totalUnitsLabel != null)
                    totalUnitsLabel.Text = String.Format("{0:F4}", _totalUnits);

                var totalAmountLabel = (Label)e.Row.FindControl(TotalAmountLabel);
                if (totalAmountLabel != null)
                    totalAmountLabel.Text = String.Format("{0:F4}", _totalPrice);
            }
        }

        protected void GvControlRowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Row commands are passed to a new transactions window that carries this window's
            // LinkUrl and LinkUrlFilterExpressions, so its handling uses the same link settings.
            var transWindow = new UcGvTransactionsWindow
                              {
                                  LinkUrl = LinkUrl,
                                  LinkUrlFilterExpressions = LinkUrlFilterExpressions

                              };
            transWindow.GvControlRowCommand(sender, e);
        }
        #endregion

        #region Support routines
        protected override void SetFilterExpressions()
        {
            var sb = new StringBuilder();

            var emTransHeader = new EmTransactionHeaders();
            // With no matching header the filter stays an empty string. Otherwise it is "key field
            // = InvoiceNo", e.g. "InvoiceNo=1042" when the key field name is InvoiceNo and the
            // invoice number is 1042. The value is not quoted.
            TransactionHeadersTransactionHeader header = emTransHeader.SelectChildById(SelectedValue);

            if (header != null)
            {
                if (sb.Length > 0)
                    sb.Append(" and ");
                sb.AppendFormat("{0}={1}", GvType.KeyFieldName, header.InvoiceNo);
            }

            _linesFilterExpressions = sb.ToString();
        }
        #endregion
    }
}
