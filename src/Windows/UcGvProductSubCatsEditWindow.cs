/*
 * Grid view for editing product subcategories. It only gives the base window its
 * product-subcategory manager, set before the base initialisation.
 */
namespace FenviTec.Publisher.UI.Web.Windows
{
    using System;
    using FenviTec.Publisher.Data.Entities;
    using Publisher.Data.Managers;

    public class UcGvProductSubCatsEditWindow : UcGvWindow<ProductSubCats, ProductSubCatsProductSubCat>
    {
        #region Event Handlers

        public override void OnInit(object sender, EventArgs e)
        {
            Em = new EmProductSubCats();
            base.OnInit(sender, e);
        }

        #endregion

        #region Non-Interface Methods
        #endregion
    }
}
