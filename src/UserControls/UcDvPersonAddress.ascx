<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcDvPersonAddress.ascx.cs" Inherits="UcDvPersonAddress" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <asp:DetailsView ID="DvControl" runat="server" DataSourceID="DcDataSource" DataKeyNames="ID" AutoGenerateRows="false" CssClass="details">
        <Fields>
            <asp:BoundField DataField="ID" HeaderText="ID" ReadOnly="true" InsertVisible="false" />
            <asp:TemplateField HeaderText="Name"><ItemTemplate><%# Server.HtmlEncode(Eval("Name", "{0}")) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Surname"><ItemTemplate><%# Server.HtmlEncode(Eval("Surname", "{0}")) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Address">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Address1", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="Address1Field" runat="server" Text='<%# Bind("Address1") %>' />
                    <asp:RequiredFieldValidator runat="server" ControlToValidate="Address1Field" ErrorMessage="Enter the address." CssClass="validator" /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="Address1Field" runat="server" Text='<%# Bind("Address1") %>' />
                    <asp:RequiredFieldValidator runat="server" ControlToValidate="Address1Field" ErrorMessage="Enter the address." CssClass="validator" /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Address2", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="Address2Field" runat="server" Text='<%# Bind("Address2") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="Address2Field" runat="server" Text='<%# Bind("Address2") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Address3", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="Address3Field" runat="server" Text='<%# Bind("Address3") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="Address3Field" runat="server" Text='<%# Bind("Address3") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="City">
                <ItemTemplate><%# Server.HtmlEncode(Eval("City", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="CityField" runat="server" Text='<%# Bind("City") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="CityField" runat="server" Text='<%# Bind("City") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Region">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Region", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="RegionField" runat="server" Text='<%# Bind("Region") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="RegionField" runat="server" Text='<%# Bind("Region") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Postal code">
                <ItemTemplate><%# Server.HtmlEncode(Eval("PostalCode", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="PostalCodeField" runat="server" Text='<%# Bind("PostalCode") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="PostalCodeField" runat="server" Text='<%# Bind("PostalCode") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Telephone">
                <ItemTemplate><%# Server.HtmlEncode(Eval("TelNo", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="TelNoField" runat="server" Text='<%# Bind("TelNo") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="TelNoField" runat="server" Text='<%# Bind("TelNo") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><!--#include file="DvReadButtons.inc" --></ItemTemplate>
                <EditItemTemplate><!--#include file="DvEditButtons.inc" --></EditItemTemplate>
                <InsertItemTemplate><!--#include file="DvInsertButtons.inc" --></InsertItemTemplate>
            </asp:TemplateField>
        </Fields>
    </asp:DetailsView>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmPeople"
        DataObjectTypeName="FenviTec.Publisher.Data.Entities.PeoplePerson" SelectMethod="Select" UpdateMethod="Update" InsertMethod="Insert">
        <SelectParameters><asp:Parameter Name="ID" Type="Int32" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
