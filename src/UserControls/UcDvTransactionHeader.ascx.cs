/*
 * Shows a transaction header and passes the window its own GvControl and GvDataSource, with a link
 * filter of InvoiceNo={1} for the lines grid. As in the other controls, the base controls are
 * assigned before base.OnInit.
 */
using System;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcDvTransactionHeader : UcDvBase<TransactionHeaders, TransactionHeadersTransactionHeader>
{
    protected override void OnInit(EventArgs e)
    {
        UcDetailsView = new UcDvTransactionHeaderDetailWindow{ GvControl = GvControl, GvDataSource = GvDataSource, LinkUrlFilterExpressions = "InvoiceNo={1}" };
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.ErrorContentLabel = ErrorContentLabel;
        base.DvControl = DvControl;
        base.DcDataSource = DcDataSource;
        base.OnInit(e);
    }
}
