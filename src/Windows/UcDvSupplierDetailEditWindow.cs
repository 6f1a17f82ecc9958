namespace FenviTec.Publisher.UI.Web.Windows
{
    using Data.Entities;
    using Data.Managers;

    /// <summary>
    /// Detail view window for supplier detail creation/editing
    /// </summary>
    public class UcDvSupplierDetailEditWindow : UcDvWindow<Suppliers, SuppliersSupplier>
    {
        #region IWindowPageBase members

        /// <summary>
        /// Initial OnInit method. Sets instance of EmSuppliers
        /// </summary>
        /// <param name="sender">Event sender object</param>
        /// <param name="e">Event arguments</param>
        public override void OnInit(object sender, System.EventArgs e)
        {
            // The entity manager must be set before the base init runs.
            Em = new EmSuppliers();

            base.OnInit(sender, e);
        }
        #endregion        
    }
}
