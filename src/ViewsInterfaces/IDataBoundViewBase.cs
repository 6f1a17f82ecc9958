/*
 * Adds sort, filter and control state, all held as strings, to the form view contract, plus the
 * ObjectDataSource the view binds through.
 */
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;
using System.Web.UI.WebControls;

namespace FenviTec.Publisher.UI.Web.ViewsInterfaces
{
    public interface IDataBoundViewBase : IFormViewBase
    {
        string SortExpression { get; set; }
        string SortDirection { get; set; }
        string FilterExpressions { get; set; }
        string ControlState { get; set; }
        ObjectDataSource DcDataSource { get; set; }
    }
}
