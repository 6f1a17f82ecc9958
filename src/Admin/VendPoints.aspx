<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="GvVendPoints" Src="~/UserControls/UcGvVendPoints.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:GvVendPoints ID="GvVendPoints" runat="server" FormTitle="Vend points" />
</asp:Content>
