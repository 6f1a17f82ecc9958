<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="Login" Src="~/UserControls/UcLogin.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:Login ID="UcLogin" runat="server" FormTitle="Sign in" BlankContent="Sign in with your user name, e-mail or mobile number."
        ErrorContent="The user name or password is wrong." />
</asp:Content>
