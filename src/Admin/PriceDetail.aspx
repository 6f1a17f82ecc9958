<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="DvPrice" Src="~/UserControls/UcDvPrice.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:DvPrice ID="DvPrice" runat="server" FormTitle="Price" SelectUrl="PriceDetail.aspx" CancelUrl="PriceDetail.aspx" ReturnUrl="Prices.aspx" />
</asp:Content>
