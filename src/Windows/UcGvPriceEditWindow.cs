/*
 * Binds the UcGvWindow base to Prices and PricesPrice, assigning a new EmPrices to Em before
 * calling the base OnInit.
 */
using System;

using System.Web.UI;
using System.Web.UI.WebControls;

using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;

namespace FenviTec.Publisher.UI.Web.Windows
{
    public class UcGvPriceEditWindow : UcGvWindow<Prices, PricesPrice>
    {
        public override void OnInit(Object sender, EventArgs e)
        {
            Em = new EmPrices();

            base.OnInit(sender, e);
        }
    }
}
