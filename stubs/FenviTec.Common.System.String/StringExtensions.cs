// Stand-in for the maker's common library (FenviTec.Common), which cannot be had here: its text conversions.
namespace FenviTec.Common.System.String
{
    /// <summary>
    /// Conversions of text such as settings and query string values. A null or bad value gives
    /// 0 or false.
    /// </summary>
    public static class StringExtensions
    {
        public static int ToInt32(this string value)
        {
            int result;
            int.TryParse(value, out result);
            return result;
        }

        public static bool ToBoolean(this string value)
        {
            bool result;
            bool.TryParse(value, out result);
            return result;
        }

        public static double ToDouble(this string value)
        {
            double result;
            double.TryParse(value, out result);
            return result;
        }
    }
}
