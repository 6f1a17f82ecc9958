<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="DvTransaction" Src="~/UserControls/UcDvTransaction.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:DvTransaction ID="DvTransaction" runat="server" FormTitle="Transaction line" SelectUrl="TransactionDetail.aspx" CancelUrl="TransactionDetail.aspx" ReturnUrl="TransactionHeaders.aspx" />
</asp:Content>
