<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="RepProducts" Src="~/UserControls/UcRepProducts.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:RepProducts ID="RepProducts" runat="server" FormTitle="Products" />
</asp:Content>
