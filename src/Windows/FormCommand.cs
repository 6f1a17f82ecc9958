/*
 * Names the commands a form window can raise, as plain strings to compare against command names.
 */
namespace FenviTec.Publisher.UI.Web.Windows
{
    public struct FormCommand
    {
        public const string Cancel = "Cancel";
        public const string Edit = "Edit";
        public const string Exit = "Exit";
        public const string Link = "Link";
        public const string Next = "Next";
        public const string New = "New";
        public const string Previous = "Previous";
        public const string Select = "Select";

        /// <summary>
        /// These four are static fields, not constants, so they are read at run time and can be
        /// reassigned.
        /// </summary>
        public static string Insert = "Insert";
        public static string Page = "Page";
        public static string Sort = "Sort";
        public static string Update = "Update";
    }
}
