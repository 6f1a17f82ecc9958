/*
 * Grid view window for products; it only supplies the products entity manager before the shared
 * base init runs.
 */
using System;
using System.Web.UI.WebControls;

using FenviTec.Common.Web.UI;
using FenviTec.Common.Web.UI.WebControls;
using FenviTec.Common.System.String;

using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;
using FenviTec.Publisher.Data.Interfaces;

namespace FenviTec.Publisher.UI.Web.Windows
{
    public class UcGvProductsEditWindow : UcGvProductsEditWindowBase<Products, ProductsProduct>
    {

        public override void OnInit(object sender, EventArgs e)
        {
            Em = new EmProducts();
            base.OnInit(sender, e);

        }

    }
}
