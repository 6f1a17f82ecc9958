<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="GvSuppliers" Src="~/UserControls/UcGvSuppliers.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:GvSuppliers ID="GvSuppliers" runat="server" FormTitle="Suppliers" SelectUrl="SupplierDetail.aspx" />
</asp:Content>
