/*
 * Copies DomainName from the page's master during PreInit. Pages without a master keep it null,
 * and the master must be a MasterBase or the cast throws.
 */
using System;
using System.Web.UI;

namespace FenviTec.Publisher.UI.Web.Windows
{
    #region Page Base
    public class PageBase : Page
    {
        #region Public Properties

        public string DomainName { set; get; }

        #endregion

        public PageBase()
        {
            PreInit += PageBase_PreInit;
        }

        protected void PageBase_PreInit(object sender, EventArgs e)
        {
            if (Master == null)
            {
                return;
            }

            if (Master != null)
            {
                DomainName = ((MasterBase)Master).DomainName;
            }
        }
    }
    #endregion
}
