<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcDvTransactionHeader.ascx.cs" Inherits="UcDvTransactionHeader" %>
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
            <asp:TemplateField HeaderText="Date">
                <ItemTemplate><%# Server.HtmlEncode(Eval("TransactionDateTime", "{0:dd/MM/yyyy}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="TransactionDateTimeField" runat="server" Text='<%# Bind("TransactionDateTime", "{0:dd/MM/yyyy}") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="TransactionDateTimeField" runat="server" Text='<%# Bind("TransactionDateTime", "{0:dd/MM/yyyy}") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Organisation">
                <ItemTemplate><asp:Label ID="OrgLabel" runat="server" /></ItemTemplate>
                <EditItemTemplate><asp:DropDownList ID="OrgIDField" runat="server" DataSourceID="OrganisationsSource" DataTextField="OrganisationName" DataValueField="ID" AppendDataBoundItems="true"
                    SelectedValue='<%# Bind("OrgID") %>'><asp:ListItem Value="0">N/A</asp:ListItem></asp:DropDownList></EditItemTemplate>
                <InsertItemTemplate><asp:DropDownList ID="OrgIDField" runat="server" SelectedValue='<%# Bind("OrgID") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Person">
                <ItemTemplate><asp:Label ID="PersonLabel" runat="server" /></ItemTemplate>
                <EditItemTemplate><asp:DropDownList ID="PersonIDField" runat="server" DataSourceID="PeopleSource" DataTextField="Name" DataValueField="ID" AppendDataBoundItems="true"
                    SelectedValue='<%# Bind("PersonID") %>'><asp:ListItem Value="0">N/A</asp:ListItem></asp:DropDownList></EditItemTemplate>
                <InsertItemTemplate><asp:DropDownList ID="PersonIDField" runat="server" SelectedValue='<%# Bind("PersonID") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Delivery organisation">
                <ItemTemplate><asp:Label ID="DelOrgLabel" runat="server" /></ItemTemplate>
                <EditItemTemplate><asp:DropDownList ID="DelOrgIDField" runat="server" DataSourceID="OrganisationsSource" DataTextField="OrganisationName" DataValueField="ID" AppendDataBoundItems="true"
                    SelectedValue='<%# Bind("DelOrgID") %>'><asp:ListItem Value="0">N/A</asp:ListItem></asp:DropDownList></EditItemTemplate>
                <InsertItemTemplate><asp:DropDownList ID="DelOrgIDField" runat="server" SelectedValue='<%# Bind("DelOrgID") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Delivery person">
                <ItemTemplate><asp:Label ID="DelPersonLabel" runat="server" /></ItemTemplate>
                <EditItemTemplate><asp:DropDownList ID="DelPersonIDField" runat="server" DataSourceID="PeopleSource" DataTextField="Name" DataValueField="ID" AppendDataBoundItems="true"
                    SelectedValue='<%# Bind("DelPersonID") %>'><asp:ListItem Value="0">N/A</asp:ListItem></asp:DropDownList></EditItemTemplate>
                <InsertItemTemplate><asp:DropDownList ID="DelPersonIDField" runat="server" SelectedValue='<%# Bind("DelPersonID") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Title">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Title", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="TitleField" runat="server" Text='<%# Bind("Title") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="TitleField" runat="server" Text='<%# Bind("Title") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Name">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Name", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="NameField" runat="server" Text='<%# Bind("Name") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="NameField" runat="server" Text='<%# Bind("Name") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Surname">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Surname", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="SurnameField" runat="server" Text='<%# Bind("Surname") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="SurnameField" runat="server" Text='<%# Bind("Surname") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Location ID">
                <ItemTemplate><%# Server.HtmlEncode(Eval("LocationID", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="LocationIDField" runat="server" Text='<%# Bind("LocationID") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="LocationIDField" runat="server" Text='<%# Bind("LocationID") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><!--#include file="DvReadButtons.inc" --></ItemTemplate>
                <EditItemTemplate><!--#include file="DvEditButtons.inc" --></EditItemTemplate>
                <InsertItemTemplate><!--#include file="DvInsertButtons.inc" --></InsertItemTemplate>
            </asp:TemplateField>
        </Fields>
    </asp:DetailsView>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmTransactionHeaders"
        DataObjectTypeName="FenviTec.Publisher.Data.Entities.TransactionHeadersTransactionHeader" SelectMethod="Select" UpdateMethod="Update" InsertMethod="Insert">
        <SelectParameters><asp:Parameter Name="ID" Type="Int32" /></SelectParameters>
    </asp:ObjectDataSource>
    <asp:GridView ID="GvControl" runat="server" DataSourceID="GvDataSource" DataKeyNames="ID" AutoGenerateColumns="false" ShowFooter="true" CssClass="grid">
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="LinkButton" runat="server" CommandName="Link" CommandArgument='<%# Eval("InvoiceNo") %>' Text="Line" /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="ProductName" HeaderText="Product" FooterText="Totals" />
            <asp:TemplateField HeaderText="Units"><ItemTemplate><%# Eval("Units") %></ItemTemplate><FooterTemplate><asp:Label ID="TotalUnitsLabel" runat="server" /></FooterTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Amount"><ItemTemplate><%# Eval("Amount") %></ItemTemplate><FooterTemplate><asp:Label ID="TotalAmountLabel" runat="server" /></FooterTemplate></asp:TemplateField>
        </Columns>
        <EmptyDataTemplate>No lines.</EmptyDataTemplate>
    </asp:GridView>
    <asp:ObjectDataSource ID="GvDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmTransactions" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
    <asp:ObjectDataSource ID="OrganisationsSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmOrganisations" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
    <asp:ObjectDataSource ID="PeopleSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmPeople" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
