using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FenviTec.Publisher.UI.Web.Controls
{
    /// <summary>
    /// A date box whose validators read the date's year, so that a range of years checks it.
    /// </summary>
    [ValidationProperty("Year")]
    public class DateTextBox : TextBox
    {
        private const string NotADate = "not a date";

        /// <summary>
        /// The year of the date in the box; empty for an empty box, and not a number when the
        /// text is not a date, so that a range of years refuses it.
        /// </summary>
        public string Year
        {
            get
            {
                DateTime date;
                if (Text.Trim().Length == 0)
                {
                    return string.Empty;
                }
                return DateTime.TryParse(Text, out date) ? date.Year.ToString() : NotADate;
            }
        }
    }
}
