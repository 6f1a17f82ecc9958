/*
 * Binds the UcDvWindow base to price history records, setting Em to a new EmPriceHistories before
 * the base OnInit runs. For the selected record, it fills the product and price labels by looking
 * up its ProductID and PriceID. It fills the product and price drop-downs from EmProducts and
 * EmPrices.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using FenviTec.Publisher.Data.Interfaces;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;

namespace FenviTec.Publisher.UI.Web.Windows
{
    public class UcDvPriceHistoryDetailWindow : UcDvWindow<PriceHistories, PriceHistoriesPriceHistory>
    {
        public override void OnInit(Object sender, EventArgs e)
        {
            Em = new EmPriceHistories();

            base.OnInit(sender, e);
        }

        #region Properties

        public DropDownList ProductIDField { get; set; }
        public Label ProductIDLabel { get; set; }
        public DropDownList PriceIDField { get; set; }
        public Label PriceIDLabel { get; set; }

        #endregion Properties

        #region OnLoad Methods

        protected override void PopulateSelectedForeignValues()
        {
            // Looks up the record by SelectedValue; if none matches, the labels keep their current
            // text.
            PriceHistoriesPriceHistory entity = Em.SelectChildById(SelectedValue);

            if (entity == null)
                return;

            if (ProductIDLabel != null)
            {
              EmProducts products = new EmProducts();

              ProductsProduct product = products.SelectChildById(entity.ProductID);

              if (product != null)
                  ProductIDLabel.Text = String.Format("{0}: {1}", product.ProductCode, product.ProductName);
            }

            if (PriceIDLabel != null)
            {
              EmPrices prices = new EmPrices();

              PricesPrice price = prices.SelectChildById(entity.PriceID);

              if (price != null)
                  PriceIDLabel.Text = price.Name;
            }
        }

        protected override void PopulateDropDownsFromEntityManagers()
        {
          if (ProductIDField != null)
          {
            IEmBase<Products, ProductsProduct> em = new EmProducts();

            // The product list's first item uses "0" as its value, while the price list below uses
            // DropDownFirstValue.
            PopulateDropDownListFromEntity(em, null, em.IdFieldName, em.TextFieldNames, ProductIDField, DropDownFirstText, "0");
          }

          if (PriceIDField != null)
          {
            IEmBase<Prices, PricesPrice> em = new EmPrices();

            PopulateDropDownListFromEntity(em, null, em.IdFieldName, em.TextFieldNames, PriceIDField, DropDownFirstText, DropDownFirstValue);
          }
        }

        #endregion OnLoad Methods
    }
}
