<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <p>Browse the <a href="Products.aspx">products</a>, <a href="ProductsPrices.aspx">buy</a> one, or <a href="Account/Register.aspx">register</a>.</p>
</asp:Content>
