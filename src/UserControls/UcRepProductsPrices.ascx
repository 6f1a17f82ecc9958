<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcRepProductsPrices.ascx.cs" Inherits="UcRepProductsPrices" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Repeater ID="RepeaterControl" runat="server" DataSourceID="DcDataSource">
        <HeaderTemplate><ul class="products"></HeaderTemplate>
        <ItemTemplate><li><strong><%# Server.HtmlEncode(Eval("ProductName", "{0}")) %></strong> (<%# Server.HtmlEncode(Eval("ProductCode", "{0}")) %>)
            <asp:DropDownList ID="PriceHistoryMerchantCode" runat="server" />
            <fc:PayPalButton ID="BuyButton" runat="server" CommandName="Buy" CommandArgument='<%# Eval("ID") %>' Text="Buy" /></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmProductsPrices" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
