<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="GvManufacturers" Src="~/UserControls/UcGvManufacturers.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:GvManufacturers ID="GvManufacturers" runat="server" FormTitle="Manufacturers" SelectUrl="ManufacturerDetail.aspx" />
</asp:Content>
