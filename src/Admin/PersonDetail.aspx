<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="DvPerson" Src="~/UserControls/UcDvPerson.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:DvPerson ID="DvPerson" runat="server" FormTitle="Person" SelectUrl="PersonDetail.aspx" CancelUrl="PersonDetail.aspx" ReturnUrl="People.aspx" LinkUrl="PersonAddressDetail.aspx" />
</asp:Content>
