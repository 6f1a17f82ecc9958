<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="PersonBankDetails" Src="~/UserControls/UcPersonBankDetails.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:PersonBankDetails ID="UcPersonBankDetails" runat="server" FormTitle="Bank details" NextUrl="~/Account/Address.aspx" BlankContent="Enter your bank details." EditContent="Change your bank details." SavedContent="Your bank details are saved." ErrorContent="Your bank details could not be saved." SubmitButtonBlankText="Save" SubmitButtonEditText="Save changes" />
</asp:Content>
