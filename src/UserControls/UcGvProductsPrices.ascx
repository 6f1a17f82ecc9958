<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcGvProductsPrices.ascx.cs" Inherits="UcGvProductsPrices" %>
<fieldset id="FieldSet" runat="server">
    <legend id="FormTitleLegend" runat="server"></legend>
    <asp:Label ID="ErrorContentLabel" runat="server" CssClass="error" />
    <asp:Button ID="SearchShowButton" runat="server" Text="Search" CausesValidation="false" />
    <div id="SearchPanel" runat="server" visible="false" class="search">
        <div><asp:Label runat="server" AssociatedControlID="LocationField" Text="Location" /><asp:DropDownList ID="LocationField" runat="server" AutoPostBack="true" /></div>
        <div><asp:Label runat="server" AssociatedControlID="ModelNoField" Text="Model" /><asp:DropDownList ID="ModelNoField" runat="server" DataSourceID="ModelNoSource" DataTextField="ModelNo" DataValueField="ModelNo" AppendDataBoundItems="true"><asp:ListItem Text="All" Value="" /></asp:DropDownList>
            <asp:ObjectDataSource ID="ModelNoSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmProducts" SelectMethod="Select">
                <SelectParameters><asp:Parameter Name="SortExpression" DefaultValue="ModelNo" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" DefaultValue="ModelNo &lt;&gt; ''" /></SelectParameters>
            </asp:ObjectDataSource></div>
        <div><asp:Label runat="server" AssociatedControlID="ProductCatField" Text="Category" /><asp:DropDownList ID="ProductCatField" runat="server" /></div>
        <div><asp:Label runat="server" AssociatedControlID="ProductSubCatField" Text="Sub-category" /><asp:DropDownList ID="ProductSubCatField" runat="server" /></div>
        <div><asp:Label runat="server" AssociatedControlID="SupplierField" Text="Supplier" /><asp:DropDownList ID="SupplierField" runat="server" /></div>
        <div><asp:Label runat="server" AssociatedControlID="ManufacturerField" Text="Manufacturer" /><asp:DropDownList ID="ManufacturerField" runat="server" /></div>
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
            <asp:BoundField DataField="ProductCode" HeaderText="Code" SortExpression="ProductCode" />
            <asp:BoundField DataField="ProductName" HeaderText="Name" SortExpression="ProductName" />
            <asp:BoundField DataField="ModelNo" HeaderText="Model" SortExpression="ModelNo" />
            <asp:TemplateField HeaderText="First price">
                <ItemTemplate><asp:LinkButton ID="LinkButton" runat="server" CommandName="Link" CommandArgument='<%# Server.HtmlEncode(Eval("Code", "{0}")) %>' Visible='<%# Eval("Code") != null %>'
                    Text='<%# Server.HtmlEncode(Eval("Code", "{0} ") + Eval("Amount", "{0:0.00}")) %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField />
        </Columns>
        <EmptyDataTemplate>No records. <asp:LinkButton ID="NewButton" runat="server" CommandName="New" Text="New" /></EmptyDataTemplate>
    </asp:GridView>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmProductsPrices" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
