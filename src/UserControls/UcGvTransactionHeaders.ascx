<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcGvTransactionHeaders.ascx.cs" Inherits="UcGvTransactionHeaders" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <asp:Button ID="SearchShowButton" runat="server" Text="Search" CausesValidation="false" />
    <div id="SearchPanel" runat="server" visible="false" class="search">
        <div><asp:Label runat="server" AssociatedControlID="TitleField" Text="Title" /><asp:DropDownList ID="TitleField" runat="server" /></div>
        <div><asp:Label runat="server" AssociatedControlID="NameField" Text="Name" /><asp:TextBox ID="NameField" runat="server" /></div>
        <div><asp:Label runat="server" AssociatedControlID="SurnameField" Text="Surname" /><asp:TextBox ID="SurnameField" runat="server" /></div>
        <div><asp:Label runat="server" AssociatedControlID="LocationField" Text="Location" /><asp:DropDownList ID="LocationField" runat="server" /></div>
        <div><asp:Label runat="server" AssociatedControlID="DateFromField" Text="From" /><asp:TextBox ID="DateFromField" runat="server" CssClass="calendar" /></div>
        <div><asp:Label runat="server" AssociatedControlID="DateToField" Text="To" /><asp:TextBox ID="DateToField" runat="server" CssClass="calendar" /></div>
        <asp:Button ID="SearchSubmitButton" runat="server" Text="Find" CausesValidation="false" />
        <asp:Button ID="SearchClearButton" runat="server" Text="Clear" CausesValidation="false" />
        <asp:Button ID="SearchCancelButton" runat="server" Text="Close" CausesValidation="false" />
    </div>
    <asp:GridView ID="GvControl" runat="server" DataSourceID="DcDataSource" DataKeyNames="ID" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" CssClass="grid">
        <Columns>
            <asp:TemplateField>
                <HeaderTemplate><asp:LinkButton ID="NewButton" runat="server" CommandName="New" Text="New" Visible='<%# SelectUrl != null %>' /></HeaderTemplate>
                <ItemTemplate><asp:LinkButton ID="SelectButton" runat="server" CommandName="Select" Text="Select" Visible='<%# SelectUrl != null %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="InvoiceNo" HeaderText="Invoice" SortExpression="InvoiceNo" />
            <asp:BoundField DataField="TransactionDateTime" HeaderText="Date" SortExpression="TransactionDateTime" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Title" HeaderText="Title" SortExpression="Title" />
            <asp:BoundField DataField="Name" HeaderText="Name" SortExpression="Name" />
            <asp:BoundField DataField="Surname" HeaderText="Surname" SortExpression="Surname" />
            <asp:TemplateField />
        </Columns>
        <EmptyDataTemplate>No records. <asp:LinkButton ID="NewButton" runat="server" CommandName="New" Text="New" Visible='<%# SelectUrl != null %>' /></EmptyDataTemplate>
    </asp:GridView>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmTransactionHeaders" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
