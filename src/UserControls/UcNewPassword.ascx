<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcNewPassword.ascx.cs" Inherits="UcNewPassword" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="SavedContentLabel" runat="server" CssClass="saved" />
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <div><asp:Label runat="server" AssociatedControlID="UsernameField" Text="User name, e-mail or mobile" />
        <asp:TextBox ID="UsernameField" runat="server" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="UsernameField" ErrorMessage="Enter your user name." CssClass="validator" /></div>
    <asp:Button ID="SubmitButton" runat="server" Text="Send me a new password" />
</fieldset>
