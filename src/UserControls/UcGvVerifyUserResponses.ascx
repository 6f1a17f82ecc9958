<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcGvVerifyUserResponses.ascx.cs" Inherits="UcGvVerifyUserResponses" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <asp:GridView ID="GvControl" runat="server" DataSourceID="DcDataSource" DataKeyNames="ID" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" CssClass="grid">
        <Columns>
            <asp:BoundField DataField="PersonID" HeaderText="Person ID" SortExpression="PersonID" />
            <asp:BoundField DataField="Response" HeaderText="Response" SortExpression="Response" />
            <asp:BoundField DataField="ResponseDateTime" HeaderText="When" SortExpression="ResponseDateTime" />
            <asp:TemplateField />
        </Columns>
        <EmptyDataTemplate>No records.</EmptyDataTemplate>
    </asp:GridView>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmVerifyUserResponses" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
