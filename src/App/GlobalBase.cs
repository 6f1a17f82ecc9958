/*
 * Sets up each session and loads each request's roles for the web application. Session_Start
 * stores Seed.GetSeed(8) under the captcha key, plus a flag for whether the browser supports
 * JavaScript. Application_AuthenticateRequest requires a forms identity. When the cache holds
 * roles for that identity, it swaps in a GenericPrincipal that carries them. The other handlers do
 * nothing.
 */
using System;

using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Security.Principal;
using System.Web.SessionState;

namespace FenviTec.Publisher.UI.Web.App
{
    public class GlobalBase : System.Web.HttpApplication
    {
        #region Application Scoped Methods

        protected virtual void Application_Start(object sender, EventArgs e)
        {
        }

        #endregion Application Scoped Methods

        #region Session Scoped Methods

        protected void Session_Start(object sender, EventArgs e)
        {
            HttpSessionState session = HttpContext.Current.Session;

            if (session != null)
            {
                session[Common.Keys.SessionKeys.Captcha] = FenviTec.Common.UI.Security.Seed.GetSeed(8);
                // True when the browser reports an ECMAScript major version of 1 or more; a
                // reported 0.x stores false.
                session[Common.Keys.SessionKeys.Javascript] = HttpContext.Current.Request.Browser.EcmaScriptVersion.Major >= 1;
            }
        }

        #endregion Session Scoped Methods

        #region Request Scoped Methods

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {
        }

        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {
            if (HttpContext.Current.User != null)
            {
                if (!(HttpContext.Current.User.Identity is FormsIdentity))
                {
                    // Any other identity type ends the request with an exception that names its
                    // AuthenticationType.
                    throw new Exception("Only forms authentication is supported, not " + HttpContext.Current.User.Identity.AuthenticationType);
                }

                IIdentity id = HttpContext.Current.User.Identity;
                // Roles are cached per person, under the roles key plus the ID that names the
                // ticket, e.g. person 7 under "roles7"; with no cache entry the principal is left
                // as it was.
                string cacheKey = Common.Keys.SessionKeys.RolesKey + id.Name;

                if (HttpContext.Current.Cache.Get(cacheKey) != null)
                {
                    // The identity is kept and only the roles change. The cached entry must be a
                    // string array, or the cast throws.
                    HttpContext.Current.User = new GenericPrincipal(id, (string[])HttpContext.Current.Cache.Get(cacheKey));
                }
            }
        }

        #endregion Request Scoped Methods

        #region Error Scoped Methods

        protected void Application_Error(object sender, EventArgs e)
        {
        }

        #endregion Error Scoped Methods

        #region End Scoped Methods

        protected void Session_End(object sender, EventArgs e)
        {
        }

        protected void Application_End(object sender, EventArgs e)
        {
        }

        #endregion End Scoped Methods
    }
}
