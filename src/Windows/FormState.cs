/*
 * Lower-case string constants for six form states; the struct only groups them and holds no data.
 */
namespace FenviTec.Publisher.UI.Web.Windows
{
    public struct FormState
    {
        public const string Blank = "blank";
        public const string Clear = "clear";
        public const string Edit = "edit";
        public const string Error = "error";
        public const string Failed = "failed";
        public const string Saved = "saved";
    }
}
