<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="GvPriceHistories" Src="~/UserControls/UcGvPriceHistories.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:GvPriceHistories ID="GvPriceHistories" runat="server" FormTitle="Price histories" SelectUrl="PriceHistoryDetail.aspx" />
</asp:Content>
