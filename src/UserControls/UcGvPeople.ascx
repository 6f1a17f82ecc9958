<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcGvPeople.ascx.cs" Inherits="UcGvPeople" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <asp:Button ID="SearchShowButton" runat="server" Text="Search" CausesValidation="false" />
    <div id="SearchPanel" runat="server" visible="false" class="search">
        <div><asp:Label runat="server" AssociatedControlID="ActiveField" Text="Active" /><asp:DropDownList ID="ActiveField" runat="server"><asp:ListItem Value="">Any</asp:ListItem><asp:ListItem>True</asp:ListItem><asp:ListItem>False</asp:ListItem></asp:DropDownList></div>
        <div><asp:Label runat="server" AssociatedControlID="ReceiveEmailField" Text="Receives e-mail" /><asp:DropDownList ID="ReceiveEmailField" runat="server"><asp:ListItem Value="">Any</asp:ListItem><asp:ListItem>True</asp:ListItem><asp:ListItem>False</asp:ListItem></asp:DropDownList></div>
        <div><asp:Label runat="server" AssociatedControlID="DirectDebitSetupField" Text="Direct debit" /><asp:DropDownList ID="DirectDebitSetupField" runat="server"><asp:ListItem Value="">Any</asp:ListItem><asp:ListItem>True</asp:ListItem><asp:ListItem>False</asp:ListItem></asp:DropDownList></div>
        <div><asp:Label runat="server" AssociatedControlID="TitleField" Text="Title" /><asp:DropDownList ID="TitleField" runat="server" /></div>
        <div><asp:Label runat="server" AssociatedControlID="NameField" Text="Name" /><asp:TextBox ID="NameField" runat="server" /></div>
        <div><asp:Label runat="server" AssociatedControlID="SurnameField" Text="Surname" /><asp:TextBox ID="SurnameField" runat="server" /></div>
        <div><asp:Label runat="server" AssociatedControlID="DateRegisteredFrom" Text="Registered from" /><asp:TextBox ID="DateRegisteredFrom" runat="server" CssClass="calendar" /></div>
        <div><asp:Label runat="server" AssociatedControlID="DateRegisteredTo" Text="Registered to" /><asp:TextBox ID="DateRegisteredTo" runat="server" CssClass="calendar" /></div>
        <asp:Button ID="SearchSubmitButton" runat="server" Text="Find" CausesValidation="false" />
        <asp:Button ID="SearchClearButton" runat="server" Text="Clear" CausesValidation="false" />
        <asp:Button ID="SearchCancelButton" runat="server" Text="Close" CausesValidation="false" />
    </div>
    <asp:GridView ID="GvControl" runat="server" DataSourceID="DcDataSource" DataKeyNames="ID" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" CssClass="grid">
        <Columns>
            <asp:TemplateField>
                <HeaderTemplate><asp:LinkButton ID="NewButton" runat="server" CommandName="New" Text="New" /></HeaderTemplate>
                <ItemTemplate><asp:LinkButton ID="SelectButton" runat="server" CommandName="Select" Text="Select" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Title" HeaderText="Title" SortExpression="Title" />
            <asp:BoundField DataField="Name" HeaderText="Name" SortExpression="Name" />
            <asp:BoundField DataField="Surname" HeaderText="Surname" SortExpression="Surname" />
            <asp:BoundField DataField="Email" HeaderText="E-mail" SortExpression="Email" />
            <asp:BoundField DataField="Username" HeaderText="User name" SortExpression="Username" />
            <asp:BoundField DataField="Active" HeaderText="Active" SortExpression="Active" />
            <asp:BoundField DataField="RegisteredDateTime" HeaderText="Registered" SortExpression="RegisteredDateTime" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:TemplateField />
        </Columns>
        <EmptyDataTemplate>No records. <asp:LinkButton ID="NewButton" runat="server" CommandName="New" Text="New" /></EmptyDataTemplate>
    </asp:GridView>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmPeople" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
