<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcDvManufacturer.ascx.cs" Inherits="UcDvManufacturer" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <asp:DetailsView ID="DvControl" runat="server" DataSourceID="DcDataSource" DataKeyNames="ID" AutoGenerateRows="false" CssClass="details">
        <Fields>
            <asp:BoundField DataField="ID" HeaderText="ID" ReadOnly="true" InsertVisible="false" />
            <asp:TemplateField HeaderText="Name">
                <ItemTemplate><%# Server.HtmlEncode(Eval("ManufacturerName", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="ManufacturerNameField" runat="server" Text='<%# Bind("ManufacturerName") %>' />
                    <asp:RequiredFieldValidator runat="server" ControlToValidate="ManufacturerNameField" ErrorMessage="Enter the name." CssClass="validator" /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="ManufacturerNameField" runat="server" Text='<%# Bind("ManufacturerName") %>' />
                    <asp:RequiredFieldValidator runat="server" ControlToValidate="ManufacturerNameField" ErrorMessage="Enter the name." CssClass="validator" /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><!--#include file="DvReadButtons.inc" --></ItemTemplate>
                <EditItemTemplate><!--#include file="DvEditButtons.inc" --></EditItemTemplate>
                <InsertItemTemplate><!--#include file="DvInsertButtons.inc" --></InsertItemTemplate>
            </asp:TemplateField>
        </Fields>
    </asp:DetailsView>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmManufacturers"
        DataObjectTypeName="FenviTec.Publisher.Data.Entities.ManufacturersManufacturer" SelectMethod="Select" UpdateMethod="Update" InsertMethod="Insert">
        <SelectParameters><asp:Parameter Name="ID" Type="Int32" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
