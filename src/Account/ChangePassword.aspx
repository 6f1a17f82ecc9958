<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="ChangePassword" Src="~/UserControls/UcChangePassword.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:ChangePassword ID="UcChangePassword" runat="server" FormTitle="Change password" SavedContent="Your password is changed." ErrorContent="The password could not be changed." />
</asp:Content>
