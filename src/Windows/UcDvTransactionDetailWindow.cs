/*
 * Data view window for transaction detail rows. OnInit assigns the transaction-detail entity
 * manager before the base init runs. For the selected row, PopulateSelectedForeignValues loads the
 * detail, looks up its product and writes "code: name" into ProductIDLabel.
 * PopulateDropDownsFromEntityManagers fills the product and price-history lists from their own
 * managers. Each step is skipped when its control is not assigned.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using FenviTec.Common.Web.UI;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Interfaces;

namespace FenviTec.Publisher.UI.Web.Windows
{
    #region Transaction Detail DataView Window
    public class UcDvTransactionDetailWindow : UcDvWindow<TransactionsDetails, TransactionsDetailsTransactionDetail>
    {

        #region Public Properties
        public DropDownList ProductIDField { get; set; }
        public Label ProductIDLabel { get; set; }
        public DropDownList PriceIDField { get; set; }
        public Label PriceIDLabel { get; set; }

        #endregion

        #region Public Methods

        public UcDvTransactionDetailWindow()
        {

            // The {0} slot is a format placeholder; the resulting filter matches InvoiceNo against
            // whatever value is formatted into it.
            LinkUrlFilterExpressions = "InvoiceNo={0}";
        }
        #endregion


        #region Page Events

        public override void OnInit(object sender, EventArgs e)
        {
            // Em is set before base.OnInit runs, and the overrides below read it.
            Em = new Data.Managers.EmTransactionsDetail();
            base.OnInit(sender, e);

        }
        #endregion

        #region Protected Methods

        protected override void PopulateSelectedForeignValues()
        {
            // If no detail matches SelectedValue, the method returns and the label keeps its text.
            var detail = Em.SelectChildById(SelectedValue);

            if (detail == null)
            {
                return;
            }

            if (ProductIDLabel != null)
            {
                var em = new Data.Managers.EmProducts();
                var product = em.SelectChildById(detail.ProductID);

                if (product != null)
                {
                    // A product with code "P01" and name "Book" shows as "P01: Book".
                    ProductIDLabel.Text = String.Format("{0}: {1}", product.ProductCode, product.ProductName);
                }
            }
        }

        protected override void PopulateDropDownsFromEntityManagers()
        {
            if(ProductIDField != null)
            {
                IEmBase<Products, ProductsProduct> em = new Data.Managers.EmProducts();

                // The product list uses "0" as its first item's value, while the price list below
                // uses DropDownFirstValue.
                PopulateDropDownListFromEntity(
                    em,
                    null,
                    em.IdFieldName,
                    em.TextFieldNames,
                    ProductIDField,
                    DropDownFirstText,
                    "0");
            }

            if (PriceIDField != null)
            {
                IEmBase<PriceHistories, PriceHistoriesPriceHistory> em = new Data.Managers.EmPriceHistories();

                PopulateDropDownListFromEntity(
                    em,
                    null,
                    em.IdFieldName,
                    em.TextFieldNames,
                    PriceIDField,
                    DropDownFirstText,
                    DropDownFirstValue);
            }
        }

        #endregion

    }
    #endregion
}
