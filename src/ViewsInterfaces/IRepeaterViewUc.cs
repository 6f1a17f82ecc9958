/*
 * Repeater counterpart of the grid and details contracts. It has the typed Em manager and init and
 * load handlers, but no SelectedValue.
 */
using System;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Interfaces;
using FenviTec.Publisher.Data.Managers;

namespace FenviTec.Publisher.UI.Web.ViewsInterfaces
{
    public interface IRepeaterViewUc<TParent, TChild> : IRepeaterViewBase
        where TParent : IDataEntities<TChild>
        where TChild : IDataEntity
    {
        IEmBase<TParent, TChild> Em { get; set; }
        void OnInit(object sender, EventArgs args);
        void OnLoad(object sender, EventArgs args);
    }
}
