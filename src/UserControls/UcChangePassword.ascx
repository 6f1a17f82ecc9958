<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcChangePassword.ascx.cs" Inherits="UcChangePassword" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="SavedContentLabel" runat="server" CssClass="saved" />
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <div><asp:Label runat="server" AssociatedControlID="OldPasswordField" Text="Old password" />
        <asp:TextBox ID="OldPasswordField" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="OldPasswordField" ErrorMessage="Enter your old password." CssClass="validator" /></div>
    <div><asp:Label runat="server" AssociatedControlID="PasswordField" Text="New password" />
        <asp:TextBox ID="PasswordField" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="PasswordField" ErrorMessage="Enter a new password." CssClass="validator" /></div>
    <div><asp:Label runat="server" AssociatedControlID="ConfirmPassField" Text="New password again" />
        <asp:TextBox ID="ConfirmPassField" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="ConfirmPassField" ErrorMessage="Enter the new password again." CssClass="validator" /></div>
    <asp:Button ID="SubmitButton" runat="server" Text="Change password" />
</fieldset>
