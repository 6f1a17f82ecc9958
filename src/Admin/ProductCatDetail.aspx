<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="DvProductCat" Src="~/UserControls/UcDvProductCat.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:DvProductCat ID="DvProductCat" runat="server" FormTitle="Product category" SelectUrl="ProductCatDetail.aspx" CancelUrl="ProductCatDetail.aspx" ReturnUrl="ProductCats.aspx" />
</asp:Content>
