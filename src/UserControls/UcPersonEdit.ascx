<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcPersonEdit.ascx.cs" Inherits="UcPersonEdit" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="BlankContentLabel" runat="server" />
    <asp:Label ID="EditContentLabel" runat="server" />
    <asp:Label ID="SavedContentLabel" runat="server" CssClass="saved" />
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <asp:Label ID="MessageContentLabel" runat="server" CssClass="error" />
    <div><asp:Label runat="server" AssociatedControlID="TitleField" Text="Title" /><asp:DropDownList ID="TitleField" runat="server" /></div>
    <div><asp:Label runat="server" AssociatedControlID="NameField" Text="Name" />
        <asp:TextBox ID="NameField" runat="server" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="NameField" ErrorMessage="Enter your name." CssClass="validator" /></div>
    <div><asp:Label runat="server" AssociatedControlID="SurnameField" Text="Surname" />
        <asp:TextBox ID="SurnameField" runat="server" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="SurnameField" ErrorMessage="Enter your surname." CssClass="validator" /></div>
    <div><asp:Label runat="server" AssociatedControlID="OrgField" Text="Organisation" /><asp:TextBox ID="OrgField" runat="server" /></div>
    <div><asp:Label runat="server" AssociatedControlID="EmailField" Text="E-mail" />
        <asp:TextBox ID="EmailField" runat="server" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="EmailField" ErrorMessage="Enter your e-mail address." CssClass="validator" />
        <asp:RegularExpressionValidator runat="server" ControlToValidate="EmailField" ValidationExpression="^[^@\s]+@[^@\s]+$" ErrorMessage="Enter an e-mail address." CssClass="validator" /></div>
    <div><asp:Label runat="server" AssociatedControlID="UsernameField" Text="User name" />
        <asp:TextBox ID="UsernameField" runat="server" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="UsernameField" ErrorMessage="Choose a user name." CssClass="validator" /></div>
    <div><asp:Label runat="server" AssociatedControlID="MobileNoField" Text="Mobile" /><asp:TextBox ID="MobileNoField" runat="server" /></div>
    <div><asp:Label runat="server" AssociatedControlID="DobDayField" Text="Date of birth" />
        <asp:DropDownList ID="DobDayField" runat="server" /><asp:DropDownList ID="DobMonthField" runat="server" /><asp:DropDownList ID="DobYearField" runat="server" />
        <asp:TextBox ID="DobField" runat="server" Visible="false" />
        <asp:CustomValidator ID="DobCusVal" runat="server" ErrorMessage="Choose your date of birth." CssClass="validator" /></div>
    <div id="PassRow" runat="server"><asp:Label runat="server" AssociatedControlID="PassField" Text="Password" />
        <asp:TextBox ID="PassField" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="PassReqVal" runat="server" ControlToValidate="PassField" ErrorMessage="Choose a password." CssClass="validator" />
        <asp:RegularExpressionValidator ID="PassRegExpVal" runat="server" ControlToValidate="PassField" ValidationExpression="^.{6,}$" ErrorMessage="The password needs 6 characters or more." CssClass="validator" />
        <asp:CustomValidator ID="PassCusVal" runat="server" ErrorMessage="The password must differ from the user name." CssClass="validator" /></div>
    <div id="ConfirmPassRow" runat="server"><asp:Label runat="server" AssociatedControlID="ConfirmPassField" Text="Password again" />
        <asp:TextBox ID="ConfirmPassField" runat="server" TextMode="Password" />
        <asp:CompareValidator ID="ConfirmPassComVal" runat="server" ControlToValidate="ConfirmPassField" ControlToCompare="PassField" ErrorMessage="The passwords differ." CssClass="validator" /></div>
    <div id="ReceiveEmailRow" runat="server"><asp:CheckBox ID="ReceiveEmailField" runat="server" Text="Send me e-mail" /></div>
    <div id="RememberMeRow" runat="server"><asp:CheckBox ID="RememberMeField" runat="server" Text="Remember me" /></div>
    <div id="AcceptTandCRow" runat="server"><asp:CheckBox ID="AcceptTandCField" runat="server" Text="I accept the terms and conditions" />
        <asp:CustomValidator ID="AcceptTandCVal" runat="server" ErrorMessage="Accept the terms and conditions." CssClass="validator" /></div>
    <div id="AcceptPpRow" runat="server"><asp:CheckBox ID="AcceptPpField" runat="server" Text="I accept the privacy policy" />
        <asp:CustomValidator ID="AcceptPpVal" runat="server" ErrorMessage="Accept the privacy policy." CssClass="validator" /></div>
    <div id="CaptchaImageRow" runat="server">
        <fc:CaptchaControl ID="CaptchaControl" runat="server" ImageUrl="~/CaptchaImage.aspx" Width="180" Height="50" RelativeFontSize="0.6"
            ToolTip="The characters to type; click to hear them." Alpha="255" Red="20" Green="40" Blue="120" AlphaBk="255" RedBk="250" GreenBk="250" BlueBk="240" /></div>
    <div id="CaptchaRow" runat="server"><asp:Label runat="server" AssociatedControlID="CaptchaField" Text="The characters above" />
        <asp:TextBox ID="CaptchaField" runat="server" autocomplete="off" />
        <asp:CustomValidator ID="CaptchaVal" runat="server" ControlToValidate="CaptchaField" ValidateEmptyText="true" ErrorMessage="Type the characters shown." CssClass="validator" /></div>
    <asp:Button ID="SubmitButton" runat="server" />
</fieldset>
