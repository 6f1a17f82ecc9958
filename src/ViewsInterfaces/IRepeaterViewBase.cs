/*
 * Adds a Repeater control to the data-bound view contract.
 */
using System.Web.UI.WebControls;

namespace FenviTec.Publisher.UI.Web.ViewsInterfaces
{
    public interface IRepeaterViewBase : IDataBoundViewBase
    {
        Repeater RepeaterControl { get; set; }
    }
}
