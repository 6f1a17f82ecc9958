<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="DvPriceHistory" Src="~/UserControls/UcDvPriceHistory.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:DvPriceHistory ID="DvPriceHistory" runat="server" FormTitle="Price history" SelectUrl="PriceHistoryDetail.aspx" CancelUrl="PriceHistoryDetail.aspx" ReturnUrl="PriceHistories.aspx" />
</asp:Content>
