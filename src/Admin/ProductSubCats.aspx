<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="GvProductSubCats" Src="~/UserControls/UcGvProductSubCats.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:GvProductSubCats ID="GvProductSubCats" runat="server" FormTitle="Product sub-categories" SelectUrl="ProductSubCatDetail.aspx" />
</asp:Content>
