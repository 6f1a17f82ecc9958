<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="NewPassword" Src="~/UserControls/UcNewPassword.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:NewPassword ID="UcNewPassword" runat="server" FormTitle="New password" NextUrl="/Account/Login.aspx" SavedContent="A new password is on its way to your e-mail." ErrorContent="That user name, e-mail or mobile number is not known." />
</asp:Content>
