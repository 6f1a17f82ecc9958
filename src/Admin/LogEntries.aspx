<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="GvLogEntries" Src="~/UserControls/UcGvLogEntries.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:GvLogEntries ID="GvLogEntries" runat="server" FormTitle="Log entries" />
</asp:Content>
