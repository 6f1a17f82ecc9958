<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="GvProductsPrices" Src="~/UserControls/UcGvProductsPrices.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:GvProductsPrices ID="GvProductsPrices" runat="server" FormTitle="Products with prices" SelectUrl="ProductDetail.aspx" LinkUrl="PriceHistories.aspx" />
</asp:Content>
