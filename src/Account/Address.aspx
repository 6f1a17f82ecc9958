<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="PersonAddress" Src="~/UserControls/UcPersonAddress.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:PersonAddress ID="UcPersonAddress" runat="server" FormTitle="Address" BlankContent="Enter your address." EditContent="Change your address." SavedContent="Your address is saved." ErrorContent="Your address could not be saved." SubmitButtonBlankText="Save" SubmitButtonEditText="Save changes" />
</asp:Content>
