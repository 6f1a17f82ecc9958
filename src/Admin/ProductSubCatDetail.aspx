<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="DvProductSubCat" Src="~/UserControls/UcDvProductSubCat.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:DvProductSubCat ID="DvProductSubCat" runat="server" FormTitle="Product sub-category" SelectUrl="ProductSubCatDetail.aspx" CancelUrl="ProductSubCatDetail.aspx" ReturnUrl="ProductSubCats.aspx" />
</asp:Content>
