<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="RepProductsPrices" Src="~/UserControls/UcRepProductsPrices.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:RepProductsPrices ID="RepProductsPrices" runat="server" FormTitle="Buy" />
</asp:Content>
