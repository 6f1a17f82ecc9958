<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="FenviTec.Publisher.UI.Web.Windows.PageBase" %>
<%@ Register TagPrefix="uc" TagName="PersonEdit" Src="~/UserControls/UcPersonEdit.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:PersonEdit ID="UcPersonEdit" runat="server" FormTitle="Profile" NextUrl="/Account/Profile.aspx" BlankContent="Tell us about yourself." EditContent="Change your details." SavedContent="Your details are saved." ErrorContent="Your details could not be saved." SubmitButtonBlankText="Register" SubmitButtonEditText="Save changes" />
</asp:Content>
