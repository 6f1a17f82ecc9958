/*
 * Ties a details view to a typed data manager. TParent is a collection entity of TChild items, and
 * Em is the IEmBase for that pair. The view also exposes init and load handlers and an integer
 * SelectedValue.
 */
using System;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Interfaces;
using FenviTec.Publisher.Data.Managers;

namespace FenviTec.Publisher.UI.Web.ViewsInterfaces
{
    public interface IDetailsViewUc<TParent, TChild> : IDetailsViewBase
        where TParent : IDataEntities<TChild>
        where TChild : IDataEntity
    {
        IEmBase<TParent, TChild> Em { get; set; }
        void OnInit(object sender, EventArgs args);
        void OnLoad(object sender, EventArgs args);
        int SelectedValue { get; set; }
    }
}
