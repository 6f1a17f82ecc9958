<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcGvLogEntries.ascx.cs" Inherits="UcGvLogEntries" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <asp:GridView ID="GvControl" runat="server" DataSourceID="DcDataSource" DataKeyNames="ID" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" CssClass="grid">
        <Columns>
            <asp:BoundField DataField="LogDateTime" HeaderText="When" SortExpression="LogDateTime" />
            <asp:BoundField DataField="Level" HeaderText="Level" SortExpression="Level" />
            <asp:BoundField DataField="Message" HeaderText="Message" SortExpression="Message" />
            <asp:TemplateField />
        </Columns>
        <EmptyDataTemplate>No records.</EmptyDataTemplate>
    </asp:GridView>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmLogEntries" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
