/*
 * Repeater window for products. OnInit assigns an EmProducts manager to Em before calling the base
 * OnInit, so Em is already set when base initialization runs.
 */
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;


namespace FenviTec.Publisher.UI.Web.Windows
{
    public class UcRepProductsWindow : UcRepWindow<Products, ProductsProduct>
    {
        public override void OnInit(object sender, System.EventArgs e)
        {
            Em = new EmProducts();
            base.OnInit(sender, e);
        }
    }
}
