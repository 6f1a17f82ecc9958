/*
 * Base master page that builds the shared head and page furniture on each load. The constructor
 * reads the organisation name, domain name and website path from app settings and hooks Init and
 * Load. Init attaches the breadcrumb handler. Load first points the site map controls at the
 * provider named by the domain. It then sets the tracker id, a no-cache header, the privacy meta,
 * the title, keyword and description meta, favicon, stylesheets, scripts, content title, header
 * link and footer. Title, meta and menu highlighting all read the site map's current node.
 * Protected helpers let menus mark the node of the current page or its ancestors.
 */
using System;
using System.Configuration;

using System.IO;
using System.Web;
using System.Text;
using System.Web.Security;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FenviTec.Common.Web;
using FenviTec.Common.Web.UI.WebControls;

using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;

namespace FenviTec.Publisher.UI.Web.Windows
{
    public class MasterBase : MasterPage, IMasterBase
    {
        #region Private Constants

        /// <summary>
        /// CSS class that GetMenuNodeCssClass returns for a node that IsMenuNodeActive accepts.
        /// </summary>
        private const string HighlightedClassName = "menuHighlighted";
        /// <summary>
        /// Custom site map node attribute that, when not empty, takes precedence over the node's
        /// Title in GetTitle.
        /// </summary>
        private const string SitemapPageTitle = "pageTitle";
        /// <summary>
        /// Written as the http-equiv of the privacy meta element when the markup leaves it unset.
        /// </summary>
        private const string HttpEquiv = "P3P";
        /// <summary>
        /// Put between the page's own title and DomainName in the browser title; left out when
        /// there is no page title.
        /// </summary>
        private const string TitleConcatChars = " | ";

        #endregion Private Constants

        #region Protected Controls

        /// <summary>
        /// The meta controls are optional; AddMeta and AddPrivacy do nothing for one that is null.
        /// </summary>
        protected HtmlGenericControl MetaKeywords;

        protected HtmlGenericControl MetaDescription;

        protected HtmlGenericControl MetaPrivacy;

        /// <summary>
        /// Gets the GoogleAnalyticsId setting in UpdateGoogleAnalytics, but only while its
        /// TrackerId is still empty.
        /// </summary>
        protected GoogleAnalytics GoogleAnalytics;

        protected Repeater MainSubSiteMapRepeater0;

        protected Repeater MainSubSiteMapRepeater1;

        #endregion Protected Controls

        #region Properties

        public ContentPlaceHolder MetaPrivacyPlaceHolder { get; set; }

        public ContentPlaceHolder MetaDescriptionPlaceHolder { get; set; }

        public ContentPlaceHolder MetaKeywordsPlaceHolder { get; set; }

        /// <summary>
        /// Source of the current site map node for the title, meta and menu highlighting. Init
        /// attaches a handler to it without a null check, so it must be assigned before Init runs.
        /// </summary>
        public SiteMapPath MainSiteMapPath	{ get; set; }

        public SiteMapDataSource MainSiteMapDataSource { get; set; }
        
        public SiteMapDataSource MainSubSiteMapDataSource { get; set; }

        public SiteMapDataSource PathSiteMapDataSource { get; set; }

        public HtmlGenericControl PageHead { get; set; }

        public HtmlGenericControl PageBody { get; set; }

        public HyperLink HeaderLink { get; set; }

        public Label CopyrightYearLabel { get; set; }

        public Label CopyrightCompanyLabel { get; set; }

        /// <summary>
        /// From the Domain_Name setting; used as the name of the site map provider and as the last
        /// part of the page title.
        /// </summary>
        public string DomainName { get; private set; }

        public HtmlGenericControl ContentTitleText { get; set; }

        public HtmlGenericControl ContentTitleImage { get; set; }

        #endregion Properties

        #region Private Instance Fields

        /// <summary>
        /// From the Website_Path setting; it prefixes the asset folders both when searching them on
        /// disk and in the stylesheet and favicon URLs.
        /// </summary>
        readonly string _websitePath;
        /// <summary>
        /// The breadcrumb item created just before the current one, so a separator next to the root
        /// can be hidden whichever of the two comes first.
        /// </summary>
        SiteMapNodeItem _lastPathItem;
        /// <summary>
        /// The Organisation_Name setting with underscores turned into spaces, shown in the footer.
        /// </summary>
        readonly string _organisationName;

        #endregion Private Instance Fields

        #region Constructors

        public MasterBase()
        {
            // Handlers are attached in the constructor, so every master derived from this class
            // runs them.
            Init += MasterBase_Init;
            Load += MasterBase_Load;

            // E.g. a setting of "Example_Org" becomes "Example Org"; a missing setting stays null.
            _organisationName = ReplaceUnderscores(ConfigurationManager.AppSettings["Organisation_Name"]);

            DomainName = ConfigurationManager.AppSettings["Domain_Name"];

            _websitePath = ConfigurationManager.AppSettings["Website_Path"];
        }

        #endregion Constructors

        #region OnInit Methods

        private void MasterBase_Init(object sender, EventArgs e)
        {
            // Attached in Init so the handler is in place before the breadcrumb creates its items.
            MainSiteMapPath.ItemCreated += MainSiteMapPathItemCreated;
        }

        #endregion OnInit Methods

        #region OnLoad Methods

        private void MasterBase_Load(object sender, EventArgs e)
        {
            // Runs first: setting SiteMapProvider makes MainSiteMapPath.Provider the domain's
            // provider, which the title, meta and content title below read.
            AssignSiteMapDataSources();
            UpdateGoogleAnalytics();

            // Asks clients not to cache the response.
            HttpContext.Current.Response.AddHeader("Pragma", "no-cache");

            AddPrivacy();
            // Set before AddMeta, which falls back to this title when no other keywords or
            // description are found.
            Page.Header.Title = GetPageTitle();
            AddMeta("Keywords");
            AddMeta("Description");
            // The favicon goes to the front of the head, while stylesheets and then scripts are
            // appended after what is already there, so scripts follow the stylesheets.
            AddFavicon();
            AddStyleSheets();
            AddJavascript();
            SetContentTitle(); 
            SetHeaderLink();
            SetFooter();
        }

        //Hide the root node in breadcrumb when using common root
        private void MainSiteMapPathItemCreated(object sender, SiteMapNodeItemEventArgs e)
        {
            // Does nothing unless the provider has both a root and a current node and the root has
            // children.
            if (MainSiteMapPath.Provider.RootNode != null && MainSiteMapPath.Provider.CurrentNode != null && MainSiteMapPath.Provider.RootNode.ChildNodes.Count > 0)
            {
                // Only pages under the root's first child hide the root.
                if (MainSiteMapPath.Provider.CurrentNode == MainSiteMapPath.Provider.RootNode.ChildNodes[0] || MainSiteMapPath.Provider.CurrentNode.IsDescendantOf(MainSiteMapPath.Provider.RootNode.ChildNodes[0]))
                {
                    // Hides the root and the separator beside it, so the path starts at the section
                    // node. Mono creates and numbers the items from the current page up, so the
                    // root is not item 0 there and its separator comes just before it.
                    if ((e.Item.ItemType == SiteMapNodeItemType.Root) | ((e.Item.ItemType == SiteMapNodeItemType.PathSeparator) && (_lastPathItem != null) && (_lastPathItem.ItemType == SiteMapNodeItemType.Root)))
                    {
                        // Covers the root itself and, when the root is created before its
                        // separator, the separator that follows it.
                        e.Item.Visible = false;
                    }
                    // Covers the reverse order: the separator was created first and is hidden once
                    // the root arrives.
                    if ((e.Item.ItemType == SiteMapNodeItemType.Root) && (_lastPathItem != null) && (_lastPathItem.ItemType == SiteMapNodeItemType.PathSeparator))
                    {
                        _lastPathItem.Visible = false;
                    }
                    // Only items of pages under the first section are remembered; elsewhere
                    // nothing is hidden.
                    _lastPathItem = e.Item;
                }
            }
        }

        #endregion OnLoad Methods

        #region Private Methods - Meta Construction

        /// <summary>
        /// Each control is optional. The provider is looked up by name, so the site map
        /// configuration needs a provider named exactly as DomainName.
        /// </summary>
        private void AssignSiteMapDataSources()
        {
            if (MainSiteMapDataSource != null)
                MainSiteMapDataSource.SiteMapProvider = DomainName;

            if (MainSiteMapPath != null)
                MainSiteMapPath.SiteMapProvider = DomainName;

            if (MainSubSiteMapDataSource != null)
                MainSubSiteMapDataSource.SiteMapProvider = DomainName;
        }

        /// <summary>
        /// Any name other than "Keywords" is handled as the description. Content comes from the
        /// current node's attribute, e.g. metaKeywords, else the user message keyed MetaKeywords,
        /// else the page title.
        /// </summary>
        private void AddMeta(string metaElementName)
        {
            HtmlGenericControl metaElement;
            string metaElementSiteMapNode;

            if (metaElementName == "Keywords")
            {
                metaElement = MetaKeywords;
                metaElementSiteMapNode = "MetaKeywords";
            }
            else
            {
                metaElement = MetaDescription;
                metaElementSiteMapNode = "MetaDescription";
            }

            if (metaElement != null)
            {
                // A name already set in the markup is kept; content gets a placeholder here and is
                // overwritten below.
                if (metaElement.Attributes["name"] == null)
                {
                    metaElement.Attributes.Add("name", metaElementName.ToLower());
                }

                if (metaElement.Attributes["content"] == null)
                {
                    metaElement.Attributes.Add("content", String.Empty);
                }

                // Lower-cases the first letter, e.g. "MetaDescription" becomes the node attribute
                // "metaDescription".
                string nodeKey = metaElementSiteMapNode.Substring(0, 1).ToLower() + metaElementSiteMapNode.Substring(1);

                if (MainSiteMapPath != null && MainSiteMapPath.Provider.CurrentNode != null && !String.IsNullOrEmpty(MainSiteMapPath.Provider.CurrentNode[nodeKey]))
                {
                    metaElement.Attributes["content"] = MainSiteMapPath.Provider.CurrentNode[nodeKey];
                }
                else
                {
                    var userMessages = new EmUserMessages();

                    if (userMessages.SelectChildByKey(metaElementSiteMapNode) != null && !String.IsNullOrEmpty(userMessages.SelectChildByKey(metaElementSiteMapNode).Message))
                    {
                        metaElement.Attributes["content"] = userMessages.SelectChildByKey(metaElementSiteMapNode).Message;
                    }
                    else
                    {
                        metaElement.Attributes["content"] = Page.Header.Title;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a script element for every .js file in the script folder and its subfolders, linked
        /// by a path relative to the current page. If the folder is not on disk, nothing is added.
        /// </summary>
        private void AddJavascript()
        {
            string javascriptDir, javascriptPath;
            HtmlGenericControl include;

            // This folder, joined with "/", is used in the URLs; the disk path also puts the
            // website path in front of it.
            javascriptDir = ConfigurationManager.AppSettings["Asset_Dir"] + "/" + ConfigurationManager.AppSettings["Javascript_Dir"];
            javascriptPath = HttpServerUtilityHelper.MapPath(ConfigurationManager.AppSettings["App_Path"], Path.Combine(_websitePath, javascriptDir));

            if (!Directory.Exists(javascriptPath))
            {
                return;
            }

            foreach (string javascriptFile in Directory.GetFiles(javascriptPath, "*.js", SearchOption.AllDirectories))
            {
                // The file's path under javascriptDir, e.g. "lib/menu.js", links it and, as "lib_menu",
                // names its control, so files of one name in different folders stay apart.
                string scriptFile = javascriptFile.Substring(javascriptPath.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
                include = new HtmlGenericControl("script") { ID = Path.ChangeExtension(scriptFile, null).Replace('/', '_') };

                include.Attributes.Add("type", "text/javascript");
                // The src starts with one "../" per folder level of the current page; see
                // GetRelativePrefix.
                include.Attributes.Add("src", GetRelativePrefix() + javascriptDir + @"/" + scriptFile);

                // Scripts go after everything already in the head.
                Page.Header.Controls.AddAt(Page.Header.Controls.Count, include);
            }
        }

        /// <summary>
        /// Climbs from the executing page's folder to the site root. E.g. "/admin/prices/edit.aspx"
        /// splits into "", "admin", "prices", "edit.aspx", four parts, so the loop runs twice and
        /// gives "../../". "/default.aspx" gives two parts and an empty prefix.
        /// </summary>
        private static string GetRelativePrefix()
        {
            var relativePath = String.Empty;

            if (HttpContext.Current.Request.CurrentExecutionFilePath.Contains("/"))
            {
                string[] directories = HttpContext.Current.Request.CurrentExecutionFilePath.Split('/');

                if (directories.Length > 1)
                {
                    for (int i = 0; i < directories.Length - 2; i++)
                    {
                        relativePath += @"../";
                    }
                }
            }

            return relativePath;
        }

        /// <summary>
        /// Only .css files directly in the stylesheet folder are linked, not those in subfolders.
        /// Each link's ID is the file name without extension, and its Href is app-relative through
        /// "~/".
        /// </summary>
        private void AddStyleSheets()
        {
            string cssDir, cssPath;
            HtmlLink include;

            cssDir = Path.Combine(ConfigurationManager.AppSettings["Asset_Dir"], ConfigurationManager.AppSettings["CSS_Dir"]);
            cssPath = HttpServerUtilityHelper.MapPath(ConfigurationManager.AppSettings["App_Path"], Path.Combine(_websitePath, cssDir));

            if (!Directory.Exists(cssPath))
                return;

            foreach (string stylesheetFile in Directory.GetFiles(cssPath, "*.css"))
            {
                include = new HtmlLink { ID = Path.GetFileNameWithoutExtension(stylesheetFile) };

                include.Attributes.Add("type", "text/css");
                include.Attributes.Add("rel", "stylesheet");
                include.Href = @"~/" + _websitePath + cssDir + @"/" + Path.GetFileName(stylesheetFile);

                Page.Header.Controls.Add(include);
            }
        }

        /// <summary>
        /// Inserted at index 0 so the icon link comes before every element already in the head.
        /// </summary>
        private void AddFavicon()
        {
            var include = new HtmlLink();
            include.Attributes.Add("rel", "shortcut icon");
            include.Attributes.Add("href", @"~/" + _websitePath + ConfigurationManager.AppSettings["Favicon_Path"]);

            Page.Header.Controls.AddAt(0, include);
        }

        private void SetHeaderLink()
        {
            if (HeaderLink != null)
            {
                // The header link points to the forms authentication default URL.
                HeaderLink.NavigateUrl = FormsAuthentication.DefaultUrl;
            }
        }

        /// <summary>
        /// Null returns null; a string without underscores returns unchanged.
        /// </summary>
        private static string ReplaceUnderscores(string stringToReplace)
        {
            if ((stringToReplace != null) && (stringToReplace.Contains("_")))
            {
                stringToReplace = stringToReplace.Replace('_', ' ');
            }

            return stringToReplace;
        }

        /// <summary>
        /// With Compact_Policy set, the content becomes CP= followed by the setting in quotes, and
        /// Full_Policy, if set, is added as the href attribute. With neither set, any content from
        /// the markup stays, else it is empty.
        /// </summary>
        private void AddPrivacy()
        {
            if (MetaPrivacy != null)
            {
                if (MetaPrivacy.Attributes["http-equiv"] == null)
                {
                    MetaPrivacy.Attributes.Add("http-equiv", HttpEquiv);
                }

                if (MetaPrivacy.Attributes["content"] == null)
                {
                    MetaPrivacy.Attributes.Add("content", String.Empty);
                }

                string compactPolicy = ConfigurationManager.AppSettings["Compact_Policy"];
                string fullPolicy = ConfigurationManager.AppSettings["Full_Policy"];

                if (!String.IsNullOrEmpty(compactPolicy))
                {
                    MetaPrivacy.Attributes["content"] = "CP=\"" + compactPolicy + "\"";
                }

                if (!String.IsNullOrEmpty(fullPolicy))
                {
                    MetaPrivacy.Attributes.Add("href", fullPolicy);
                }
            }
        }

        #endregion Private Methods - Meta Construction
        #region Private Methods - Page Content

        /// <summary>
        /// Replace runs before the domain is appended, so only the page title part changes. A title
        /// "Price_List" with DomainName "Main" gives "Price.List | Main", and no title gives just
        /// "Main".
        /// </summary>
        private string GetPageTitle()
        {
            StringBuilder sb = new StringBuilder(GetTitle());

            if (sb.Length > 0) sb.Append(TitleConcatChars).Replace('_', '.');

            return sb.Append(DomainName).ToString();
        }

        /// <summary>
        /// Returns null when there is no current node, or when neither the pageTitle attribute nor
        /// the node's Title is set.
        /// </summary>
        private string GetTitle()
        {
            string title = null;

            if (MainSiteMapPath != null && MainSiteMapPath.Provider != null && MainSiteMapPath.Provider.CurrentNode != null)
            {
                if (!String.IsNullOrEmpty(MainSiteMapPath.Provider.CurrentNode[SitemapPageTitle]))
                {
                    title = MainSiteMapPath.Provider.CurrentNode[SitemapPageTitle];
                }
                else if (!String.IsNullOrEmpty(MainSiteMapPath.Provider.CurrentNode.Title))
                {
                    title = MainSiteMapPath.Provider.CurrentNode.Title;
                }
            }

            return title;
        }

        private void SetContentTitle()
        {
            // Shows the page's own title without the domain and without the underscore replacement
            // done for the browser title.
            if (ContentTitleText != null) ContentTitleText.InnerHtml = GetTitle();
        }

        private void SetFooter()
        {
          // The year comes from the server's local clock when the page loads.
          CopyrightYearLabel.Text = DateTime.Now.Year.ToString();
          CopyrightCompanyLabel.Text = this._organisationName;
        }

        private void UpdateGoogleAnalytics()
        {
          if (this.GoogleAnalytics != null)
          {
            var id = ConfigurationManager.AppSettings["GoogleAnalyticsId"];

            // A TrackerId already set on the control is kept; the setting only fills an empty one.
            if (!String.IsNullOrEmpty(id) && string.IsNullOrEmpty(this.GoogleAnalytics.TrackerId))
              this.GoogleAnalytics.TrackerId = id;
          }
        }

        #endregion Private Methods - Page Content

        #region Generic Methods

        /// <summary>
        /// Returns null for a node that is not active.
        /// </summary>
        protected string GetMenuNodeCssClass(SiteMapNode node)
        {
            return IsMenuNodeActive(node) ? HighlightedClassName : null;
        }

        /// <summary>
        /// A node is active when its URL matches the current page's URL without extension, when it
        /// is the current node, or when the current node lies beneath it. This keeps a section
        /// highlighted on all its pages.
        /// </summary>
        protected bool IsMenuNodeActive(SiteMapNode node)
        {
            if (MainSiteMapPath == null || MainSiteMapPath.Provider.CurrentNode == null)
                return false;

            // Dropping extensions lets "/a/page.aspx" and "/a/page" count as the same page. A node
            // without a URL, such as a heading, matches no page.
            string nodeUrl = String.IsNullOrEmpty(node.Url) ? null : Path.Combine(Path.GetDirectoryName(node.Url), Path.GetFileNameWithoutExtension(node.Url));

            string providerUrl = Path.Combine(Path.GetDirectoryName(MainSiteMapPath.Provider.CurrentNode.Url), Path.GetFileNameWithoutExtension(MainSiteMapPath.Provider.CurrentNode.Url));

            // A null nodeUrl never equals providerUrl, so heading nodes fall through to the node
            // and ancestor checks.
            if (!providerUrl.Equals(nodeUrl))
            {
                if (!MainSiteMapPath.Provider.CurrentNode.Equals(node))
                {
                    if (!MainSiteMapPath.Provider.CurrentNode.IsDescendantOf(node))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Casts the bound value to string; null stays null and any non-string value throws
        /// InvalidCastException.
        /// </summary>
        protected string GetAccessKey(object value)
        {
            return (string) value;
        }

        #endregion Generic Methods
    }
}
