/*
 * Adds a GridView and a search panel with submit, clear, cancel and show buttons to the data-bound
 * view contract.
 */
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace FenviTec.Publisher.UI.Web.ViewsInterfaces
{
    public interface IGridViewBase : IDataBoundViewBase
    {
        GridView GvControl { get; set; }
        HtmlGenericControl SearchPanel { get; set; }
        Button SearchSubmitButton { get; set; }
        Button SearchClearButton { get; set; }
        Button SearchCancelButton { get; set; }
        Button SearchShowButton { get; set; }
    }
}
