<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcDvPerson.ascx.cs" Inherits="UcDvPerson" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <asp:DetailsView ID="DvControl" runat="server" DataSourceID="DcDataSource" DataKeyNames="ID" AutoGenerateRows="false" CssClass="details">
        <Fields>
            <asp:BoundField DataField="ID" HeaderText="ID" ReadOnly="true" InsertVisible="false" />
            <asp:TemplateField HeaderText="Title">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Title", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:DropDownList ID="TitleField" runat="server" DataSourceID="TitlesSource" DataTextField="Text" DataValueField="Value" AppendDataBoundItems="true"
                    SelectedValue='<%# Bind("Title") %>'><asp:ListItem Value="0">N/A</asp:ListItem></asp:DropDownList></EditItemTemplate>
                <InsertItemTemplate><asp:DropDownList ID="TitleField" runat="server" SelectedValue='<%# Bind("Title") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Name">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Name", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="NameField" runat="server" Text='<%# Bind("Name") %>' />
                    <asp:RequiredFieldValidator runat="server" ControlToValidate="NameField" ErrorMessage="Enter the name." CssClass="validator" /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="NameField" runat="server" Text='<%# Bind("Name") %>' />
                    <asp:RequiredFieldValidator runat="server" ControlToValidate="NameField" ErrorMessage="Enter the name." CssClass="validator" /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Surname">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Surname", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="SurnameField" runat="server" Text='<%# Bind("Surname") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="SurnameField" runat="server" Text='<%# Bind("Surname") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Organisation">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Organisation", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="OrganisationField" runat="server" Text='<%# Bind("Organisation") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="OrganisationField" runat="server" Text='<%# Bind("Organisation") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="E-mail">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Email", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="EmailField" runat="server" Text='<%# Bind("Email") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="EmailField" runat="server" Text='<%# Bind("Email") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="User name">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Username", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="UsernameField" runat="server" Text='<%# Bind("Username") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="UsernameField" runat="server" Text='<%# Bind("Username") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Mobile">
                <ItemTemplate><%# Server.HtmlEncode(Eval("MobileNo", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="MobileNoField" runat="server" Text='<%# Bind("MobileNo") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="MobileNoField" runat="server" Text='<%# Bind("MobileNo") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Date of birth">
                <ItemTemplate><%# Server.HtmlEncode(Eval("DateOfBirthDateTime", "{0:dd/MM/yyyy}")) %></ItemTemplate>
                <EditItemTemplate><fc:DateTextBox ID="DateOfBirthDateTimeField" runat="server" Text='<%# Bind("DateOfBirthDateTime", "{0:yyyy-MM-dd}") %>' />
                    <asp:RangeValidator ID="YearRanVal" runat="server" ControlToValidate="DateOfBirthDateTimeField" Type="Integer" EnableClientScript="false" CssClass="validator" /></EditItemTemplate>
            </asp:TemplateField>
            <asp:CheckBoxField DataField="Active" HeaderText="Active" />
            <asp:CheckBoxField DataField="ReceiveEmail" HeaderText="Receives e-mail" />
            <asp:CheckBoxField DataField="DirectDebitSetup" HeaderText="Direct debit" />
            <asp:TemplateField HeaderText="Roles">
                <ItemTemplate><%# Server.HtmlEncode(Eval("Roles", "{0}")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="RolesField" runat="server" Text='<%# Bind("Roles") %>' /></EditItemTemplate>
                <InsertItemTemplate><asp:TextBox ID="RolesField" runat="server" Text='<%# Bind("Roles") %>' /></InsertItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Registered"><ItemTemplate><%# Server.HtmlEncode(Eval("RegisteredDateTime", "{0:dd/MM/yyyy}")) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate><!--#include file="DvReadButtons.inc" -->
<asp:Button ID="AddressButton" runat="server" CommandName="Link" Text="Address" CausesValidation="false" /></ItemTemplate>
                <EditItemTemplate><!--#include file="DvEditButtons.inc" --></EditItemTemplate>
                <InsertItemTemplate><!--#include file="DvInsertButtons.inc" --></InsertItemTemplate>
            </asp:TemplateField>
        </Fields>
    </asp:DetailsView>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmPeople"
        DataObjectTypeName="FenviTec.Publisher.Data.Entities.PeoplePerson" SelectMethod="Select" UpdateMethod="Update" InsertMethod="Insert">
        <SelectParameters><asp:Parameter Name="ID" Type="Int32" /></SelectParameters>
    </asp:ObjectDataSource>
    <asp:ObjectDataSource ID="TitlesSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmBase`2[[FenviTec.Publisher.Data.Entities.FormValues, FenviTec.Publisher.UI.Web],[FenviTec.Publisher.Data.Entities.FormValuesFormValue, FenviTec.Publisher.UI.Web]], FenviTec.Publisher.UI.Web" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" DefaultValue="FormKey='Title'" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
