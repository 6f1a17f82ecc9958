<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcDvTransaction.ascx.cs" Inherits="UcDvTransaction" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <asp:DetailsView ID="DvControl" runat="server" DataSourceID="DcDataSource" DataKeyNames="ID" AutoGenerateRows="false" CssClass="details">
        <Fields>
            <asp:BoundField DataField="ID" HeaderText="ID" ReadOnly="true" InsertVisible="false" />
            <asp:TemplateField HeaderText="Invoice">
                <ItemTemplate><%# Server.HtmlEncode(Eval("InvoiceNo", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="InvoiceNoField" runat="server" Text='<%# Bind("InvoiceNo") %>' />
                    <asp:RequiredFieldValidator runat="server" ControlToValidate="InvoiceNoField" ErrorMessage="Enter the invoice number." CssClass="validator" /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="InvoiceNoField" runat="server" Text='<%# Bind("InvoiceNo") %>' />
                    <asp:RequiredFieldValidator runat="server" ControlToValidate="InvoiceNoField" ErrorMessage="Enter the invoice number." CssClass="validator" /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Product">
                <ItemTemplate><asp:Label ID="ProductIDLabel" runat="server" /></ItemTemplate>
                <EditItemTemplate><asp:DropDownList ID="ProductIDField" runat="server" DataSourceID="ProductsSource" DataTextField="ProductName" DataValueField="ID" AppendDataBoundItems="true"
                    SelectedValue='<%# Bind("ProductID") %>'><asp:ListItem Value="0">N/A</asp:ListItem></asp:DropDownList></EditItemTemplate>
                <InsertItemTemplate><asp:DropDownList ID="ProductIDField" runat="server" SelectedValue='<%# Bind("ProductID") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Price option">
                <ItemTemplate><%# Server.HtmlEncode(Eval("PriceID", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:DropDownList ID="PriceIDField" runat="server" DataSourceID="PriceHistoriesSource" DataTextField="Name" DataValueField="ID" AppendDataBoundItems="true"
                    SelectedValue='<%# Bind("PriceID") %>'><asp:ListItem Value="0">N/A</asp:ListItem></asp:DropDownList></EditItemTemplate>
                <InsertItemTemplate><asp:DropDownList ID="PriceIDField" runat="server" SelectedValue='<%# Bind("PriceID") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Units">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Units", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="UnitsField" runat="server" Text='<%# Bind("Units") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="UnitsField" runat="server" Text='<%# Bind("Units") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Amount">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Amount", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="AmountField" runat="server" Text='<%# Bind("Amount") %>' />
                    <asp:RegularExpressionValidator ID="AmountRegExpVal" runat="server" ControlToValidate="AmountField" ErrorMessage="Enter an amount such as 3.50." CssClass="validator" /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="AmountField" runat="server" Text='<%# Bind("Amount") %>' />
                    <asp:RegularExpressionValidator ID="AmountRegExpVal" runat="server" ControlToValidate="AmountField" ErrorMessage="Enter an amount such as 3.50." CssClass="validator" /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Order">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Ordinal", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="OrdinalField" runat="server" Text='<%# Bind("Ordinal") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="OrdinalField" runat="server" Text='<%# Bind("Ordinal") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><!--#include file="DvReadButtons.inc" --></ItemTemplate>
                <EditItemTemplate><!--#include file="DvEditButtons.inc" --></EditItemTemplate>
                <InsertItemTemplate><!--#include file="DvInsertButtons.inc" --></InsertItemTemplate>
            </asp:TemplateField>
        </Fields>
    </asp:DetailsView>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmTransactionsDetail"
        DataObjectTypeName="FenviTec.Publisher.Data.Entities.TransactionsDetailsTransactionDetail" SelectMethod="Select" UpdateMethod="Update" InsertMethod="Insert">
        <SelectParameters><asp:Parameter Name="ID" Type="Int32" /></SelectParameters>
    </asp:ObjectDataSource>
    <asp:ObjectDataSource ID="ProductsSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmProducts" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
    <asp:ObjectDataSource ID="PriceHistoriesSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmPriceHistories" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
