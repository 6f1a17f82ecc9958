<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="DvTransactionHeader" Src="~/UserControls/UcDvTransactionHeader.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:DvTransactionHeader ID="DvTransactionHeader" runat="server" FormTitle="Transaction" SelectUrl="TransactionHeaderDetail.aspx" CancelUrl="TransactionHeaderDetail.aspx" ReturnUrl="TransactionHeaders.aspx" LinkUrl="TransactionDetail.aspx" />
</asp:Content>
