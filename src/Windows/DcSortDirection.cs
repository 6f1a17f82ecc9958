/*
 * String names for the two sort orders, grouped as constants.
 */
namespace FenviTec.Publisher.UI.Web.Windows
{
    public struct DcSortDirection
    {
        public const string Ascending = "Ascending";
        public const string Descending = "Descending";
    }
}
