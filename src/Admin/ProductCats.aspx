<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="GvProductCats" Src="~/UserControls/UcGvProductCats.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:GvProductCats ID="GvProductCats" runat="server" FormTitle="Product categories" SelectUrl="ProductCatDetail.aspx" />
</asp:Content>
