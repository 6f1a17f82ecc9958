<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcDvProductSubCat.ascx.cs" Inherits="UcDvProductSubCat" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <asp:DetailsView ID="DvControl" runat="server" DataSourceID="DcDataSource" DataKeyNames="ID" AutoGenerateRows="false" CssClass="details">
        <Fields>
            <asp:BoundField DataField="ID" HeaderText="ID" ReadOnly="true" InsertVisible="false" />
            <asp:TemplateField HeaderText="Name">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Name", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="NameField" runat="server" Text='<%# Bind("Name") %>' />
                    <asp:RequiredFieldValidator runat="server" ControlToValidate="NameField" ErrorMessage="Enter the name." CssClass="validator" /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="NameField" runat="server" Text='<%# Bind("Name") %>' />
                    <asp:RequiredFieldValidator runat="server" ControlToValidate="NameField" ErrorMessage="Enter the name." CssClass="validator" /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><!--#include file="DvReadButtons.inc" --></ItemTemplate>
                <EditItemTemplate><!--#include file="DvEditButtons.inc" --></EditItemTemplate>
                <InsertItemTemplate><!--#include file="DvInsertButtons.inc" --></InsertItemTemplate>
            </asp:TemplateField>
        </Fields>
    </asp:DetailsView>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmProductSubCats"
        DataObjectTypeName="FenviTec.Publisher.Data.Entities.ProductSubCatsProductSubCat" SelectMethod="Select" UpdateMethod="Update" InsertMethod="Insert">
        <SelectParameters><asp:Parameter Name="ID" Type="Int32" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
