<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcRepProducts.ascx.cs" Inherits="UcRepProducts" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Repeater ID="RepeaterControl" runat="server" DataSourceID="DcDataSource">
        <HeaderTemplate><ul class="products"></HeaderTemplate>
        <ItemTemplate><li><strong><%# Server.HtmlEncode(Eval("ProductName", "{0}")) %></strong> (<%# Server.HtmlEncode(Eval("ProductCode", "{0}")) %>)
            <%# Server.HtmlEncode(Eval("ProductDescription", "{0}")) %></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmProducts" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
