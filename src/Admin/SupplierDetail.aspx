<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="DvSupplier" Src="~/UserControls/UcDvSupplier.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:DvSupplier ID="DvSupplier" runat="server" FormTitle="Supplier" SelectUrl="SupplierDetail.aspx" CancelUrl="SupplierDetail.aspx" ReturnUrl="Suppliers.aspx" />
</asp:Content>
