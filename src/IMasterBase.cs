using System.Web;
using System.Web.UI.HtmlControls;


namespace FenviTec.Publisher.UI.Web
{
    public interface IMasterBase
    {
        HtmlGenericControl ContentTitleImage { get; set; }
        HtmlGenericControl ContentTitleText { get; set; }
        System.Web.UI.WebControls.Label CopyrightCompanyLabel { get; set; }
        System.Web.UI.WebControls.Label CopyrightYearLabel { get; set; }
        System.Web.UI.WebControls.HyperLink HeaderLink { get; set; }
        System.Web.UI.WebControls.SiteMapDataSource MainSiteMapDataSource { get; set; }
        System.Web.UI.WebControls.SiteMapDataSource MainSubSiteMapDataSource { get; set; }
        System.Web.UI.WebControls.SiteMapDataSource PathSiteMapDataSource { get; set; }
        System.Web.UI.WebControls.SiteMapPath MainSiteMapPath { get; set; }
        System.Web.UI.WebControls.ContentPlaceHolder MetaDescriptionPlaceHolder { get; set; }
        System.Web.UI.WebControls.ContentPlaceHolder MetaKeywordsPlaceHolder { get; set; }
        System.Web.UI.WebControls.ContentPlaceHolder MetaPrivacyPlaceHolder { get; set; }
    }
}
