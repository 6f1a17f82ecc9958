/*
 * Sets up the person's own address form: a UcPersonAddressWindow gets the three address lines,
 * city, region, postal code and phone number fields, and UcBase gets the fieldset, the blank,
 * edit, saved and error labels and the submit button, all before base.OnInit.
 */
using System;
using FenviTec.Publisher.UI.Web.Controllers;
using FenviTec.Publisher.UI.Web.Windows;

public partial class UcPersonAddress : UcBase
{
    protected override void OnInit(EventArgs e)
    {
        UcFormView = new UcPersonAddressWindow
        {
            Address1Field = Address1Field, Address2Field = Address2Field, Address3Field = Address3Field, CityField = CityField,
            RegionField = RegionField, PostalCodeField = PostalCodeField, TelNoField = TelNoField
        };
        base.FieldSet = FieldSet;
        base.FormTitleLegend = FormTitleLegend;
        base.BlankContentLabel = BlankContentLabel;
        base.EditContentLabel = EditContentLabel;
        base.SavedContentLabel = SavedContentLabel;
        base.ErrorContentLabel = ErrorContentLabel;
        base.SubmitButton = SubmitButton;
        base.OnInit(e);
    }
}
