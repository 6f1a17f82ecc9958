<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="GvVerifyUserResponses" Src="~/UserControls/UcGvVerifyUserResponses.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:GvVerifyUserResponses ID="GvVerifyUserResponses" runat="server" FormTitle="Verify-user responses" />
</asp:Content>
