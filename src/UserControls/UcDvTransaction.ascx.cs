/*
 * Edits single TransactionsDetails lines through UcDvTransactionDetailWindow. The fieldset,
 * legend, error label, DvControl and DcDataSource go to the base before base.OnInit.
 */
using System;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcDvTransaction : UcDvBase<TransactionsDetails, TransactionsDetailsTransactionDetail>
{
    protected override void OnInit(EventArgs e)
    {
        UcDetailsView = new UcDvTransactionDetailWindow();
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.ErrorContentLabel = ErrorContentLabel;
        base.DvControl = DvControl;
        base.DcDataSource = DcDataSource;
        base.OnInit(e);
    }
}
