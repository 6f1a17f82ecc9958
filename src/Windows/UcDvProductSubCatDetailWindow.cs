/*
 * Binds the UcDvWindow base to ProductSubCats and ProductSubCatsProductSubCat, setting Em to a new
 * EmProductSubCats before calling the base OnInit.
 */
using System;

using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;

using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;

namespace FenviTec.Publisher.UI.Web.Windows
{
    public class UcDvProductSubCatDetailWindow : UcDvWindow<ProductSubCats, ProductSubCatsProductSubCat>
    {
        public override void OnInit(Object sender, EventArgs e)
        {
            Em = new EmProductSubCats();

            base.OnInit(sender, e);
        }
    }
}
