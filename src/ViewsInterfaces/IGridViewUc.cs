/*
 * Grid counterpart of the details contract. Em is the data manager for a TParent collection of
 * TChild entities, and the view adds init and load handlers and an integer SelectedValue.
 */
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Interfaces;
using FenviTec.Publisher.Data.Managers;
using System;

namespace FenviTec.Publisher.UI.Web.ViewsInterfaces
{
    public interface IGridViewUc<TParent, TChild> : IGridViewBase
        where TParent : IDataEntities<TChild>
        where TChild : IDataEntity
    {
        IEmBase<TParent, TChild> Em { get; set; }
        void OnInit(object sender, EventArgs args);
        void OnLoad(object sender, EventArgs args);
        int SelectedValue { get; set; }
    }
}
