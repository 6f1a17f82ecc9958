<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcLogout.ascx.cs" Inherits="UcLogout" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="BlankContentLabel" runat="server" />
    <asp:Label ID="SavedContentLabel" runat="server" CssClass="saved" />
    <asp:Button ID="SubmitButton" runat="server" Text="Sign out" />
</fieldset>
