<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UcGvPriceHistories.ascx.cs" Inherits="UcGvPriceHistories" %>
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
        <div><asp:Label runat="server" AssociatedControlID="PriceField" Text="Price" /><asp:DropDownList ID="PriceField" runat="server" /></div>
        <div><asp:Label runat="server" AssociatedControlID="ProductField" Text="Product" /><asp:DropDownList ID="ProductField" runat="server" /></div>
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
            <asp:BoundField DataField="ProductName" HeaderText="Product" SortExpression="ProductName" />
            <asp:BoundField DataField="Code" HeaderText="Price" SortExpression="Code" />
            <asp:BoundField DataField="Name" HeaderText="Option" SortExpression="Name" />
            <asp:BoundField DataField="Amount" HeaderText="Amount" SortExpression="Amount" />
            <asp:BoundField DataField="MerchantCode" HeaderText="Merchant code" SortExpression="MerchantCode" />
            <asp:BoundField DataField="Ordinal" HeaderText="Order" SortExpression="Ordinal" />
            <asp:TemplateField />
        </Columns>
        <EmptyDataTemplate>No records. <asp:LinkButton ID="NewButton" runat="server" CommandName="New" Text="New" /></EmptyDataTemplate>
    </asp:GridView>
    <asp:ObjectDataSource ID="DcDataSource" runat="server" TypeName="FenviTec.Publisher.Data.Managers.EmPriceHistoriesPriceCodes" SelectMethod="Select">
        <SelectParameters><asp:Parameter Name="SortExpression" /><asp:Parameter Name="SortDirection" /><asp:Parameter Name="FilterExpressions" /></SelectParameters>
    </asp:ObjectDataSource>
</fieldset>
