/*
 * Edits the same People rows as UcDvPerson, but through UcDvPersonAddressDetailWindow. The five
 * base controls are set before base.OnInit runs.
 */
using System;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcDvPersonAddress : UcDvBase<People, PeoplePerson>
{
    protected override void OnInit(EventArgs e)
    {
        UcDetailsView = new UcDvPersonAddressDetailWindow();
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.ErrorContentLabel = ErrorContentLabel;
        base.DvControl = DvControl;
        base.DcDataSource = DcDataSource;
        base.OnInit(e);
    }
}
