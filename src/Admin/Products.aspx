<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="GvProducts" Src="~/UserControls/UcGvProducts.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:GvProducts ID="GvProducts" runat="server" FormTitle="Products" SelectUrl="ProductDetail.aspx" />
</asp:Content>
