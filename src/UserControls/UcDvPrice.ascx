<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcDvPrice.ascx.cs" Inherits="UcDvPrice" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <asp:DetailsView ID="DvControl" runat="server" DataSourceID="DcDataSource" DataKeyNames="ID" AutoGenerateRows="false" CssClass="details">
        <Fields>
            <asp:BoundField DataField="ID" HeaderText="ID" ReadOnly="true" InsertVisible="false" />
            <asp:TemplateField HeaderText="Code">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Code", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="CodeField" runat="server" Text='<%# Bind("Code") %>' />
                    <asp:RequiredFieldValidator runat="server" ControlToValidate="CodeField" ErrorMessage="Enter the code." CssClass="validator" /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="CodeField" runat="server" Text='<%# Bind("Code") %>' />
                    <asp:RequiredFieldValidator runat="server" ControlToValidate="CodeField" ErrorMessage="Enter the code." CssClass="validator" /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Name">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Name", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="NameField" runat="server" Text='<%# Bind("Name") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="NameField" runat="server" Text='<%# Bind("Name") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><!--#include file="DvReadButtons.inc" --></ItemTemplate>
                <EditItemTemplate><!--#include file="DvEditButtons.inc" --></EditItemTemplate>
                <InsertItemTemplate><!--#include file="DvInsertButtons.inc" --></InsertItemTemplate>
            </asp:TemplateField>
        </Fields>
    </asp:DetailsView>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmPrices"
        DataObjectTypeName="FenviTec.Publisher.Data.Entities.PricesPrice" SelectMethod="Select" UpdateMethod="Update" InsertMethod="Insert">
        <SelectParameters><asp:Parameter Name="ID" Type="Int32" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
