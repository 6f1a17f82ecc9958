/*
 * Connects the transaction-header grid's markup controls to UcGvBase and builds a
 * UcGvTransactionHeadersWindow that receives the search fields and the Personalise flag. Every
 * assignment comes before base.OnInit, so the base's initialisation runs with them already in
 * place.
 */
using System;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcGvTransactionHeaders : UcGvBase<TransactionHeaders, TransactionHeadersTransactionHeader>
{
    /// <summary>
    /// Shows only the signed-in person's transactions.
    /// </summary>
    public bool Personalise { get; set; }

    protected override void OnInit(EventArgs e)
    {
        // Personalise is a bool copied into the window here, so setting it on this control after
        // OnInit does not reach the window.
        UcGridView = new UcGvTransactionHeadersWindow { TitleField = TitleField, NameField = NameField, SurnameField = SurnameField, LocationField = LocationField, DateFromField = DateFromField, DateToField = DateToField, Personalise = Personalise };
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.ErrorContentLabel = ErrorContentLabel;
        base.GvControl = GvControl;
        base.DcDataSource = DcDataSource;
        base.SearchPanel = SearchPanel;
        base.SearchShowButton = SearchShowButton;
        base.SearchSubmitButton = SearchSubmitButton;
        base.SearchClearButton = SearchClearButton;
        base.SearchCancelButton = SearchCancelButton;
        base.OnInit(e);
    }
}
