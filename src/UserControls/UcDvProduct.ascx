<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcDvProduct.ascx.cs" Inherits="UcDvProduct" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <asp:DetailsView ID="DvControl" runat="server" DataSourceID="DcDataSource" DataKeyNames="ID" AutoGenerateRows="false" CssClass="details">
        <Fields>
            <asp:BoundField DataField="ID" HeaderText="ID" ReadOnly="true" InsertVisible="false" />
            <asp:TemplateField HeaderText="Code">
                <ItemTemplate><%# Server.HtmlEncode(Eval("ProductCode", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="ProductCodeField" runat="server" Text='<%# Bind("ProductCode") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="ProductCodeField" runat="server" Text='<%# Bind("ProductCode") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Name">
                <ItemTemplate><%# Server.HtmlEncode(Eval("ProductName", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="ProductNameField" runat="server" Text='<%# Bind("ProductName") %>' />
                    <asp:RequiredFieldValidator runat="server" ControlToValidate="ProductNameField" ErrorMessage="Enter the name." CssClass="validator" /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="ProductNameField" runat="server" Text='<%# Bind("ProductName") %>' />
                    <asp:RequiredFieldValidator runat="server" ControlToValidate="ProductNameField" ErrorMessage="Enter the name." CssClass="validator" /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Description">
                <ItemTemplate><%# Server.HtmlEncode(Eval("ProductDescription", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="ProductDescriptionField" runat="server" Text='<%# Bind("ProductDescription") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="ProductDescriptionField" runat="server" Text='<%# Bind("ProductDescription") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Model">
                <ItemTemplate><%# Server.HtmlEncode(Eval("ModelNo", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="ModelNoField" runat="server" Text='<%# Bind("ModelNo") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="ModelNoField" runat="server" Text='<%# Bind("ModelNo") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Serial number">
                <ItemTemplate><%# Server.HtmlEncode(Eval("SerialNo", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="SerialNoField" runat="server" Text='<%# Bind("SerialNo") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="SerialNoField" runat="server" Text='<%# Bind("SerialNo") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="PAT test">
                <ItemTemplate><%# Server.HtmlEncode(Eval("PatAutoTest", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="PatAutoTestField" runat="server" Text='<%# Bind("PatAutoTest") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="PatAutoTestField" runat="server" Text='<%# Bind("PatAutoTest") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Location ID">
                <ItemTemplate><%# Server.HtmlEncode(Eval("LocationID", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="LocationIDField" runat="server" Text='<%# Bind("LocationID") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="LocationIDField" runat="server" Text='<%# Bind("LocationID") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Category">
                <ItemTemplate><asp:Label ID="ProductCatIDLabel" runat="server" /></ItemTemplate>
                <EditItemTemplate><asp:DropDownList ID="ProductCatIDField" runat="server" DataSourceID="ProductCatsSource" DataTextField="Name" DataValueField="ID" AppendDataBoundItems="true"
                    SelectedValue='<%# Bind("ProductCatID") %>'><asp:ListItem Value="0">N/A</asp:ListItem></asp:DropDownList></EditItemTemplate>
                <InsertItemTemplate><asp:DropDownList ID="ProductCatIDField" runat="server" SelectedValue='<%# Bind("ProductCatID") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Sub-category">
                <ItemTemplate><asp:Label ID="ProductSubCatIDLabel" runat="server" /></ItemTemplate>
                <EditItemTemplate><asp:DropDownList ID="ProductSubCatIDField" runat="server" DataSourceID="ProductSubCatsSource" DataTextField="Name" DataValueField="ID" AppendDataBoundItems="true"
                    SelectedValue='<%# Bind("ProductSubCatID") %>'><asp:ListItem Value="0">N/A</asp:ListItem></asp:DropDownList></EditItemTemplate>
                <InsertItemTemplate><asp:DropDownList ID="ProductSubCatIDField" runat="server" SelectedValue='<%# Bind("ProductSubCatID") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Manufacturer">
                <ItemTemplate><asp:Label ID="ManufacturerIDLabel" runat="server" /></ItemTemplate>
                <EditItemTemplate><asp:DropDownList ID="ManufacturerIDField" runat="server" DataSourceID="ManufacturersSource" DataTextField="ManufacturerName" DataValueField="ID" AppendDataBoundItems="true"
                    SelectedValue='<%# Bind("ManufacturerID") %>'><asp:ListItem Value="0">N/A</asp:ListItem></asp:DropDownList></EditItemTemplate>
                <InsertItemTemplate><asp:DropDownList ID="ManufacturerIDField" runat="server" SelectedValue='<%# Bind("ManufacturerID") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Supplier">
                <ItemTemplate><asp:Label ID="SupplierIDLabel" runat="server" /></ItemTemplate>
                <EditItemTemplate><asp:DropDownList ID="SupplierIDField" runat="server" DataSourceID="SuppliersSource" DataTextField="SupplierName" DataValueField="ID" AppendDataBoundItems="true"
                    SelectedValue='<%# Bind("SupplierID") %>'><asp:ListItem Value="0">N/A</asp:ListItem></asp:DropDownList></EditItemTemplate>
                <InsertItemTemplate><asp:DropDownList ID="SupplierIDField" runat="server" SelectedValue='<%# Bind("SupplierID") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Country of origin">
                <ItemTemplate><asp:Label ID="CountryOfOriginIDLabel" runat="server" /></ItemTemplate>
                <EditItemTemplate><asp:DropDownList ID="CountryOfOriginIDField" runat="server" DataSourceID="CountriesSource" DataTextField="Name" DataValueField="ID" AppendDataBoundItems="true"
                    SelectedValue='<%# Bind("CountryOfOriginID") %>'><asp:ListItem Value="0">N/A</asp:ListItem></asp:DropDownList></EditItemTemplate>
                <InsertItemTemplate><asp:DropDownList ID="CountryOfOriginIDField" runat="server" SelectedValue='<%# Bind("CountryOfOriginID") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Case weight">
                <ItemTemplate><%# Server.HtmlEncode(Eval("CaseWeight", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="CaseWeightField" runat="server" Text='<%# Bind("CaseWeight") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="CaseWeightField" runat="server" Text='<%# Bind("CaseWeight") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Cost price">
                <ItemTemplate><%# Server.HtmlEncode(Eval("CostPrice", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="CostPriceField" runat="server" Text='<%# Bind("CostPrice") %>' />
                    <asp:RegularExpressionValidator ID="CostPriceRegExpVal" runat="server" ControlToValidate="CostPriceField" ErrorMessage="Enter an amount such as 3.50." CssClass="validator" /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="CostPriceField" runat="server" Text='<%# Bind("CostPrice") %>' />
                    <asp:RegularExpressionValidator ID="CostPriceRegExpVal" runat="server" ControlToValidate="CostPriceField" ErrorMessage="Enter an amount such as 3.50." CssClass="validator" /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Purchased">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Purchased", "{0:dd/MM/yyyy}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="PurchasedField" runat="server" Text='<%# Bind("Purchased", "{0:dd/MM/yyyy}") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="PurchasedField" runat="server" Text='<%# Bind("Purchased", "{0:dd/MM/yyyy}") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Disposed">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Disposed", "{0:dd/MM/yyyy}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="DisposedField" runat="server" Text='<%# Bind("Disposed", "{0:dd/MM/yyyy}") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="DisposedField" runat="server" Text='<%# Bind("Disposed", "{0:dd/MM/yyyy}") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Notes">
                <ItemTemplate><%# Server.HtmlEncode(Eval("ProductNotes", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="ProductNotesField" runat="server" Text='<%# Bind("ProductNotes") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="ProductNotesField" runat="server" Text='<%# Bind("ProductNotes") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><!--#include file="DvReadButtons.inc" --></ItemTemplate>
                <EditItemTemplate><!--#include file="DvEditButtons.inc" --></EditItemTemplate>
                <InsertItemTemplate><!--#include file="DvInsertButtons.inc" --></InsertItemTemplate>
            </asp:TemplateField>
        </Fields>
    </asp:DetailsView>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmProducts"
        DataObjectTypeName="FenviTec.Publisher.Data.Entities.ProductsProduct" SelectMethod="Select" UpdateMethod="Update" InsertMethod="Insert">
        <SelectParameters><asp:Parameter Name="ID" Type="Int32" /></SelectParameters>
    </asp:ObjectDataSource>
    <asp:ObjectDataSource ID="ProductCatsSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmProductCats" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
    <asp:ObjectDataSource ID="ProductSubCatsSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmProductSubCats" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
    <asp:ObjectDataSource ID="ManufacturersSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmManufacturers" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
    <asp:ObjectDataSource ID="SuppliersSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmSuppliers" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
    <asp:ObjectDataSource ID="CountriesSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmCountries" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
