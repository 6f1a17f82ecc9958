<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcGvPrices.ascx.cs" Inherits="UcGvPrices" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <asp:GridView ID="GvControl" runat="server" DataSourceID="DcDataSource" DataKeyNames="ID" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" CssClass="grid">
        <Columns>
            <asp:TemplateField>
                <HeaderTemplate><asp:LinkButton ID="NewButton" runat="server" CommandName="New" Text="New" /></HeaderTemplate>
                <ItemTemplate><asp:LinkButton ID="SelectButton" runat="server" CommandName="Select" Text="Select" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Code" HeaderText="Code" SortExpression="Code" />
            <asp:BoundField DataField="Name" HeaderText="Name" SortExpression="Name" />
            <asp:TemplateField />
        </Columns>
        <EmptyDataTemplate>No records. <asp:LinkButton ID="NewButton" runat="server" CommandName="New" Text="New" /></EmptyDataTemplate>
    </asp:GridView>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmPrices" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
