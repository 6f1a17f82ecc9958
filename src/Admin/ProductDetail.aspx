<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="DvProduct" Src="~/UserControls/UcDvProduct.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:DvProduct ID="DvProduct" runat="server" FormTitle="Product" SelectUrl="ProductDetail.aspx" CancelUrl="ProductDetail.aspx" ReturnUrl="Products.aspx" />
</asp:Content>
