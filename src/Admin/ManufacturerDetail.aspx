<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="DvManufacturer" Src="~/UserControls/UcDvManufacturer.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:DvManufacturer ID="DvManufacturer" runat="server" FormTitle="Manufacturer" SelectUrl="ManufacturerDetail.aspx" CancelUrl="ManufacturerDetail.aspx" ReturnUrl="Manufacturers.aspx" />
</asp:Content>
