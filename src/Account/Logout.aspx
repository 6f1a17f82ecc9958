<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="Logout" Src="~/UserControls/UcLogout.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:Logout ID="UcLogout" runat="server" FormTitle="Sign out" BlankContent="Sign out of the site." SavedContent="You are signed out." />
</asp:Content>
