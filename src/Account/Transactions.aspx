<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="GvTransactionHeaders" Src="~/UserControls/UcGvTransactionHeaders.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:GvTransactionHeaders ID="GvTransactionHeaders" runat="server" FormTitle="My transactions" Personalise="true" />
</asp:Content>
