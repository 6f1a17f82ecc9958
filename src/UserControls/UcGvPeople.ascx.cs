/*
 * Gives UcGvBase a people grid window holding this control's search inputs: title and names, the
 * registration date range, and the active, direct debit and e-mail flags. It also assigns the
 * grid, the data source and the search controls, all before base.OnInit.
 */
using System;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcGvPeople : UcGvBase<People, PeoplePerson>
{
    protected override void OnInit(EventArgs e)
    {
        UcGridView = new UcGvPeopleEditWindow { TitleField = TitleField, NameField = NameField, SurnameField = SurnameField, DateRegisteredFrom = DateRegisteredFrom, DateRegisteredTo = DateRegisteredTo, ActiveField = ActiveField, DirectDebitSetupField = DirectDebitSetupField, ReceiveEmailField = ReceiveEmailField };
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.ErrorContentLabel = ErrorContentLabel;
        base.GvControl = GvControl;
        base.DcDataSource = DcDataSource;
        // Only the grids with a search form assign SearchPanel and its four buttons; grids without
        // one leave them unset.
        base.SearchPanel = SearchPanel;
        base.SearchShowButton = SearchShowButton;
        base.SearchSubmitButton = SearchSubmitButton;
        base.SearchClearButton = SearchClearButton;
        base.SearchCancelButton = SearchCancelButton;
        base.OnInit(e);
    }
}
