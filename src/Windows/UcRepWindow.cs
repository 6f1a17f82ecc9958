/*
 * Abstract base for repeater-based windows over a parent collection of child entities. After the
 * base load it binds RepeaterControl on every request, postbacks included, so the page must assign
 * RepeaterControl before OnLoad runs.
 */
using System;
using System.Web.Services;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using FenviTec.Common.Web.UI;
using FenviTec.Common.System.String;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Interfaces;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.UI.Web.ViewsInterfaces;

namespace FenviTec.Publisher.UI.Web.Windows
{
    #region Rep Window
    public abstract class UcRepWindow<TParent, TChild> :
        UcDcWindow<TParent, TChild>, IRepeaterViewUc<TParent, TChild>

        where TParent : IDataEntities<TChild>
        where TChild : IDataEntity
    {

        public override void OnLoad(object sender, EventArgs e)
        {
            base.OnLoad(sender, e);
            // Binding after base.OnLoad lets the base load finish before the repeater binds.
            RepeaterControl.DataBind();
        }


        public Repeater RepeaterControl { get; set; }

    }
    #endregion

}
