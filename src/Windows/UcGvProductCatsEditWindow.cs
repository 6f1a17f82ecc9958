/*
 * Grid edit window for product categories. OnInit assigns an EmProductCats manager to Em before
 * calling the base OnInit, so Em is already set when base initialization runs.
 */
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;


namespace FenviTec.Publisher.UI.Web.Windows
{
    public class UcGvProductCatsEditWindow : UcGvWindow<ProductCats, ProductCatsProductCat>
    {
        public override void OnInit(object sender, System.EventArgs e)
        {
            Em = new EmProductCats();
            base.OnInit(sender, e);
        }
    }
}
