<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="GvPrices" Src="~/UserControls/UcGvPrices.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:GvPrices ID="GvPrices" runat="server" FormTitle="Prices" SelectUrl="PriceDetail.aspx" />
</asp:Content>
