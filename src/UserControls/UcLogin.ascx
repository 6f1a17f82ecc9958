<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcLogin.ascx.cs" Inherits="UcLogin" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="BlankContentLabel" runat="server" />
    <asp:Label ID="SavedContentLabel" runat="server" CssClass="saved" />
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <div><asp:Label runat="server" AssociatedControlID="UsernameField" Text="User name, e-mail or mobile" />
        <asp:TextBox ID="UsernameField" runat="server" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="UsernameField" ErrorMessage="Enter your user name." CssClass="validator" /></div>
    <div><asp:Label runat="server" AssociatedControlID="PasswordField" Text="Password" />
        <asp:TextBox ID="PasswordField" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="PasswordField" ErrorMessage="Enter your password." CssClass="validator" /></div>
    <div><asp:CheckBox ID="RememberMeField" runat="server" Text="Remember me" /></div>
    <asp:Button ID="SubmitButton" runat="server" Text="Sign in" />
    <p><a href="Register.aspx">Register</a> or get a <a href="NewPassword.aspx">new password</a>.</p>
</fieldset>
