<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcPersonAddress.ascx.cs" Inherits="UcPersonAddress" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="BlankContentLabel" runat="server" />
    <asp:Label ID="EditContentLabel" runat="server" />
    <asp:Label ID="SavedContentLabel" runat="server" CssClass="saved" />
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <div><asp:Label runat="server" AssociatedControlID="Address1Field" Text="Address" />
        <asp:TextBox ID="Address1Field" runat="server" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="Address1Field" ErrorMessage="Enter your address." CssClass="validator" /></div>
    <div><asp:Label runat="server" AssociatedControlID="Address2Field" Text="" /><asp:TextBox ID="Address2Field" runat="server" /></div>
    <div><asp:Label runat="server" AssociatedControlID="Address3Field" Text="" /><asp:TextBox ID="Address3Field" runat="server" /></div>
    <div><asp:Label runat="server" AssociatedControlID="CityField" Text="City" /><asp:TextBox ID="CityField" runat="server" /></div>
    <div><asp:Label runat="server" AssociatedControlID="RegionField" Text="Region" /><asp:TextBox ID="RegionField" runat="server" /></div>
    <div><asp:Label runat="server" AssociatedControlID="PostalCodeField" Text="Postal code" /><asp:TextBox ID="PostalCodeField" runat="server" /></div>
    <div><asp:Label runat="server" AssociatedControlID="TelNoField" Text="Telephone" /><asp:TextBox ID="TelNoField" runat="server" /></div>
    <asp:Button ID="SubmitButton" runat="server" />
</fieldset>
