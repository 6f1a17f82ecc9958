<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcPersonBankDetails.ascx.cs" Inherits="UcPersonBankDetails" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="BlankContentLabel" runat="server" />
    <asp:Label ID="EditContentLabel" runat="server" />
    <asp:Label ID="SavedContentLabel" runat="server" CssClass="saved" />
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <div><asp:Label runat="server" AssociatedControlID="BankNameField" Text="Bank" />
        <asp:TextBox ID="BankNameField" runat="server" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="BankNameField" ErrorMessage="Enter your bank's name." CssClass="validator" /></div>
    <div><asp:Label runat="server" AssociatedControlID="Address1Field" Text="Bank's address" /><asp:TextBox ID="Address1Field" runat="server" /></div>
    <div><asp:Label runat="server" AssociatedControlID="Address2Field" Text="" /><asp:TextBox ID="Address2Field" runat="server" /></div>
    <div><asp:Label runat="server" AssociatedControlID="Address3Field" Text="" /><asp:TextBox ID="Address3Field" runat="server" /></div>
    <div><asp:Label runat="server" AssociatedControlID="CityField" Text="City" /><asp:TextBox ID="CityField" runat="server" /></div>
    <div><asp:Label runat="server" AssociatedControlID="RegionField" Text="Region" /><asp:TextBox ID="RegionField" runat="server" /></div>
    <div><asp:Label runat="server" AssociatedControlID="PostalCodeField" Text="Postal code" /><asp:TextBox ID="PostalCodeField" runat="server" /></div>
    <div><asp:Label runat="server" AssociatedControlID="SortCodeField" Text="Sort code" />
        <asp:TextBox ID="SortCodeField" runat="server" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="SortCodeField" ErrorMessage="Enter the sort code." CssClass="validator" /></div>
    <div><asp:Label runat="server" AssociatedControlID="AccountNoField" Text="Account number" />
        <asp:TextBox ID="AccountNoField" runat="server" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="AccountNoField" ErrorMessage="Enter the account number." CssClass="validator" /></div>
    <asp:Button ID="SubmitButton" runat="server" />
</fieldset>
