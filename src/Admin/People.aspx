<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="GvPeople" Src="~/UserControls/UcGvPeople.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:GvPeople ID="GvPeople" runat="server" FormTitle="People" SelectUrl="PersonDetail.aspx" />
</asp:Content>
