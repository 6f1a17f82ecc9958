/*
 * Adds a DetailsView and its cancel-edit, previous, edit and next buttons to the data-bound view
 * contract.
 */
using System.Web.UI.WebControls;

namespace FenviTec.Publisher.UI.Web.ViewsInterfaces
{
    public interface IDetailsViewBase : IDataBoundViewBase, IFormViewBase
    {
        DetailsView DvControl { get; set; }
        Button CancelEditButton { get; set; }
        Button PrevButton { get; set; }
        Button EditButton { get; set; }
        Button NextButton { get; set; }
    }
}
