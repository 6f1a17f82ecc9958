/*
 * Grid view window for verify-user responses; it assigns its entity manager before base.OnInit,
 * and the base class does the rest.
 */
using System;
using System.Web.UI.WebControls;

using FenviTec.Common.UI.Security;
using FenviTec.Common.Web.UI;
using FenviTec.Common.Web.UI.WebControls;
using FenviTec.Common.System.String;

using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;
using FenviTec.Publisher.UI.Web.Controllers;
namespace FenviTec.Publisher.UI.Web.Windows
{
    public class UcGvVerifyUserResponsesWindow : UcGvWindow<VerifyUserResponses, VerifyUserResponsesVerifyUserResponse>
    {
        public override void OnInit(object sender, EventArgs e)
        {
            Em = new EmVerifyUserResponses();
            base.OnInit(sender, e);

        }

    }
}
