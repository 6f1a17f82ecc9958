/*
 * Form control contract that adds init and load handlers with the standard event-handler
 * signature.
 */
using System;

namespace FenviTec.Publisher.UI.Web.ViewsInterfaces
{
    public interface IFormViewUc : IFormViewBase
    {
        void OnInit(object sender, EventArgs args);
        void OnLoad(object sender, EventArgs args);
    }
}
