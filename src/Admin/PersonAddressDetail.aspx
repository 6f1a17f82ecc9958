<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="DvPersonAddress" Src="~/UserControls/UcDvPersonAddress.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:DvPersonAddress ID="DvPersonAddress" runat="server" FormTitle="Address" SelectUrl="PersonAddressDetail.aspx" CancelUrl="PersonAddressDetail.aspx" ReturnUrl="People.aspx" />
</asp:Content>
