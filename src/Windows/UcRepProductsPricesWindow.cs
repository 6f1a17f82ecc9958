/*
 * Repeater of products with their prices, in which each product row gets a drop-down list of its
 * price codes. OnInit sets the manager with the current filter and hooks the repeater's events
 * before the base initialises. ItemDataBound then queries the codes for each row's product, sorts
 * them by ordinal, and fills the list with names as text and merchant codes as values.
 */
namespace FenviTec.Publisher.UI.Web.Windows
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Web;
    using System.Web.UI.WebControls;
    using FenviTec.Common.System.Reflection;
    using FenviTec.Common.Web.UI.WebControls;
    using Data.Entities;
    using Data.Managers;

    public class UcRepProductsPricesWindow : UcRepWindow<ProductsPrices, ProductsProductPrices>
    {
        #region Declarations
        /// <summary>
        /// The ID the drop-down list must have inside each repeater item template to be found and
        /// filled.
        /// </summary>
        public const string PayPalControlId = "PriceHistoryMerchantCode";
        #endregion

        #region Event Handlers

        public override void OnInit(object sender, EventArgs e)
        {
            // FilterExpressions is read once here, so the manager's default filter is whatever the
            // control holds at initialisation.
            Em = new EmProductsPrices {DefaultFilterExpressions = FilterExpressions};
            if (RepeaterControl != null)
            {
                RepeaterControl.ItemDataBound += RepeaterControlItemDataBound;
                RepeaterControl.ItemCommand += RepeaterControlItemCommand;
            }
            base.OnInit(sender, e);
        }

        private void RepeaterControlItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            var emPricePriceCodes = new EmPriceHistoriesPriceCodes();
            // Header, footer and separator rows carry no product, so only item and
            // alternating-item rows are filled.
            if (e.Item.ItemType != ListItemType.Item && e.Item.ItemType != ListItemType.AlternatingItem)
            {
                return;
            }
            var payPalButtons = (DropDownList) e.Item.FindControl(PayPalControlId);
            if (payPalButtons == null)
            {
                return;
            }
            // The filter has the form name=value. It pairs the name of the price-code ProductID
            // property with the row's ID, which is read by reflection because DataItem is typed as
            // object.
            var filter = new StringBuilder();
            filter.AppendFormat("{0}={1}",
                ReflectionUtility.GetPropertyName<PriceHistoriesPriceHistoryPriceCode, int>(
                    i => i.ProductID),
                e.Item.DataItem.GetType().GetProperty(
                    ReflectionUtility.GetPropertyName<ProductsProductPrices, int>(i => i.ID)).
                    GetValue(e.Item.DataItem, null));
            List<PriceHistoriesPriceHistoryPriceCode> list = emPricePriceCodes.Sort(
                emPricePriceCodes.SelectPriceHistoriesPriceCodes(filter.ToString()),
                ReflectionUtility.GetPropertyName<PriceHistoriesPriceHistoryPriceCode, int>(
                    i => i.Ordinal), "Ascending");
            // A product with no price codes gets no drop-down list at all instead of an empty one.
            if (list.Count <= 0)
            {
                payPalButtons.Visible = false;
                return;
            }
            foreach (PriceHistoriesPriceHistoryPriceCode i in list)
            {
                var pi = new ListItem(
                    HttpContext.Current.Server.HtmlDecode(i.Name),
                    i.MerchantCode);
                payPalButtons.Items.Add(pi);
            }
        }

        private void RepeaterControlItemCommand(object source, RepeaterCommandEventArgs e)
        {
            var payPalButton = (PayPalButton)e.CommandSource;
            string name = e.CommandName;
        }

        #endregion

        #region Non-Interface Methods
        #endregion
    }
}
