/*
 * Hands the master page's generated controls to MasterBase before base initialisation. It also
 * creates one empty meta element in each of the three meta placeholders and hands those elements
 * to the base to fill.
 */
using System;
using System.Web.UI.HtmlControls;
using FenviTec.Publisher.UI.Web.Windows;

/// <summary>
/// The site's master page: hands MasterBase its controls and the meta elements it fills.
/// </summary>
public partial class SiteMaster : MasterBase
{
    protected override void OnInit(EventArgs e)
    {
        base.MainSiteMapPath = MainSiteMapPath;
        base.MainSiteMapDataSource = MainSiteMapDataSource;
        base.MainSubSiteMapDataSource = MainSubSiteMapDataSource;
        base.PathSiteMapDataSource = PathSiteMapDataSource;
        base.HeaderLink = HeaderLink;
        base.CopyrightYearLabel = CopyrightYearLabel;
        base.CopyrightCompanyLabel = CopyrightCompanyLabel;
        base.ContentTitleText = ContentTitleText;
        base.MetaKeywordsPlaceHolder = MetaKeywordsPlaceHolder;
        base.MetaDescriptionPlaceHolder = MetaDescriptionPlaceHolder;
        base.MetaPrivacyPlaceHolder = MetaPrivacyPlaceHolder;
        base.GoogleAnalytics = GoogleAnalytics;
        base.MainSubSiteMapRepeater0 = MainSubSiteMapRepeater0;
        base.MainSubSiteMapRepeater1 = MainSubSiteMapRepeater1;
        // The meta elements are created and added before base.OnInit, so the base finds them
        // already set when it runs.
        MetaKeywords = AddMeta(MetaKeywordsPlaceHolder);
        MetaDescription = AddMeta(MetaDescriptionPlaceHolder);
        MetaPrivacy = AddMeta(MetaPrivacyPlaceHolder);
        base.OnInit(e);
    }

    /// <summary>
    /// Adds the new element to the placeholder's children and returns it, so the caller can keep a
    /// reference to it.
    /// </summary>
    private static HtmlGenericControl AddMeta(System.Web.UI.Control placeHolder)
    {
        var meta = new HtmlGenericControl("meta");
        placeHolder.Controls.Add(meta);
        return meta;
    }
}
