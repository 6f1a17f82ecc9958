/*
 * Exercises the admin pages as the admin account: searching and editing people, adding transaction
 * headers with their lines, stepping with Next, and the plain, paged and sortable grids. Each test
 * object has its own signed-in client and a random name prefix, so the rows it inserts, directly
 * with Helpers.Sql or through the pages, can be picked out from everything else in the shared
 * database.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace FenviTec.Publisher.UI.Web.Tests
{
    /// <summary>
    /// People, transactions, vend points, verify-user responses and log entries.
    /// </summary>
    public class AdminTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test signs in afresh and gets its
        /// own _name.
        /// </summary>
        private readonly SiteClient _site = Helpers.SignIn("admin", "changeme");
        private readonly string _name = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Joins the text of every cell that has no markup inside it, in page order:
        /// "&lt;td&gt;a&lt;/td&gt;&lt;td&gt;&lt;b&gt;x&lt;/b&gt;&lt;/td&gt;&lt;td&gt;c&lt;/td&gt;"
        /// gives "a|c".
        /// </summary>
        private static string Cells(string html) => string.Join("|", Regex.Matches(html, "<td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value));

        [Fact]
        public void PeopleSearchDetailAndAddress()
        {
            string username = Helpers.AddPerson("secret1");
            long id = (long)Helpers.Sql("SELECT ID FROM People WHERE Username = @0", username);
            // The surname is stored already HTML-encoded, as the pages store it, while the search
            // below sends the plain apostrophe.
            Helpers.Sql("UPDATE People SET Surname = @0 WHERE ID = @1", "O&#39;" + username, id);
            _site.Get("Admin/People.aspx");
            _site.Submit("SearchShowButton");
            _site.Submit("SearchSubmitButton", ("SurnameField", "O'" + username), ("TitleField", "Ms"), ("ActiveField", "True"));
            // All three criteria match, so this person's cells come back; the last cell is empty
            // and renders as &nbsp;.
            Assert.Equal("Ms|Pat|O&#39;" + username + "|" + username + "@localhost|" + username + "|True|03/02/2026|&nbsp;", Cells(_site.Html));
            _site.Submit("SearchSubmitButton", ("SurnameField", "O'" + username), ("TitleField", "Mr"));
            // A search that matches nobody still answers 200, with no row for the person.
            Assert.Equal(200, (int)_site.Response.StatusCode);
            Assert.DoesNotContain(username, Cells(_site.Html));
            Helpers.Sql("UPDATE People SET Name = 'Pat and Jo' WHERE ID = @0", id);
            // A name containing "and" is matched as plain text.
            _site.Submit("SearchSubmitButton", ("SurnameField", "O'" + username), ("NameField", "Pat and Jo"), ("TitleField", "Ms"));
            Assert.Contains("<td>Pat and Jo</td><td>O&#39;" + username + "</td>", _site.Html);

            _site.Get("Admin/PersonDetail.aspx?ID=" + id);
            _site.Submit("EditButton");
            Assert.Contains("<option selected=\"selected\" value=\"Ms\">Ms</option>", _site.Html);
            _site.Submit("UpdateButton", ("DateOfBirthDateTimeField", "1901-01-01"));
            // The year must lie between 100 years ago and this year, counted from the clock at run
            // time.
            Assert.Contains("Please enter a value between " + (DateTime.Now.Year - 100) + " and " + DateTime.Now.Year, _site.Html);
            _site.Submit("UpdateButton", ("DateOfBirthDateTimeField", "1985-13-45"));
            // An impossible date gets the same range message without an error page, and the form
            // stays in edit mode.
            Assert.Equal(200, (int)_site.Response.StatusCode);
            Assert.Contains("Please enter a value between", _site.Html);
            Assert.Contains("UpdateButton", _site.Html);
            // This year itself is accepted, and the date shows as day/month/year.
            _site.Submit("UpdateButton", ("DateOfBirthDateTimeField", DateTime.Now.Year + "-01-02"), ("TitleField", "Dr"));
            Assert.Contains("<td>Date of birth</td><td>02/01/" + DateTime.Now.Year + "</td>", _site.Html);
            Assert.Contains("<td>Title</td><td>Dr</td>", _site.Html);

            _site.Submit("AddressButton");
            Assert.StartsWith("/Admin/PersonAddressDetail.aspx", _site.Url.AbsolutePath);
            _site.Submit("EditButton");
            _site.Submit("UpdateButton", ("Address1Field", "2 Mill Lane"), ("CityField", "York"));
            // The admin address form saves its fields without touching the title set above, and
            // the person can still sign in with the unchanged password.
            Assert.Equal("2 Mill Lane|York|Dr", Helpers.Sql("SELECT Address1 || '|' || City || '|' || Title FROM People WHERE ID = @0", id));
            Assert.Equal("/Default.aspx", Helpers.SignIn(username, "secret1").Url.AbsolutePath);
        }

        [Fact]
        public void TransactionHeaderWithItsLinesAndTotals()
        {
            string username = Helpers.AddPerson("secret1");
            long person = (long)Helpers.Sql("SELECT ID FROM People WHERE Username = @0", username);
            _site.Get("Admin/TransactionHeaderDetail.aspx?ID=0");
            // Inserting the header redirects to its detail page, whose query carries the new ID.
            _site.Submit("InsertButton", ("InvoiceNoField", _name), ("TransactionDateTimeField", "10/12/2026"), ("OrgIDField", "1"), ("PersonIDField", person.ToString()), ("SurnameField", _name + " and Sons"));
            string header = Regex.Match(_site.Url.Query, "ID=(\\d+)").Groups[1].Value;
            Assert.Contains(">Publisher Ltd</span>", _site.Html);
            // Two lines go on the same invoice: units 2 + 1.5 = 3.5 and amounts 3.5 + 10.25 =
            // 13.75, which the header shows to four decimals.
            foreach (var (units, amount) in new[] { ("2", "3.5"), ("1.5", "10.25") })
            {
                _site.Get("Admin/TransactionDetail.aspx?ID=0");
                _site.Submit("InsertButton", ("InvoiceNoField", _name), ("UnitsField", units), ("AmountField", amount));
            }

            _site.Get("Admin/TransactionHeaderDetail.aspx?ID=" + header);
            Assert.Contains("TotalUnitsLabel\">3.5000</span>", _site.Html);
            Assert.Contains("TotalAmountLabel\">13.7500</span>", _site.Html);
            _site.Submit("EditButton");
            // Updating without changes keeps the totals.
            _site.Submit("UpdateButton");
            Assert.Contains("TotalAmountLabel\">13.7500</span>", _site.Html);
            // The row link opens the lines filtered by this invoice; %3d in the query is the
            // encoded =.
            _site.PostBack("ctl03$LinkButton", "");
            Assert.Contains("FilterExpressions=InvoiceNo%3d" + _name, _site.Url.Query);
            Assert.Contains("<td>Amount</td><td>10.25</td>", _site.Html);

            _site.Get("Admin/TransactionHeaders.aspx");
            _site.Submit("SearchShowButton");
            // A date range of a single day includes a header dated that day.
            _site.Submit("SearchSubmitButton", ("SurnameField", _name + " and Sons"), ("DateFromField", "10/12/2026"), ("DateToField", "10/12/2026"));
            Assert.StartsWith(_name + "|10/12/2026", Cells(_site.Html));

            SiteClient own = Helpers.SignIn(username, "secret1");
            own.Get("Account/Transactions.aspx");
            Assert.Contains("|" + _name + "|10/12/2026|", Cells(own.Html));
            // The person's own transactions page lists the header but offers no select buttons.
            Assert.DoesNotContain("SelectButton", own.Html);
        }

        [Fact]
        public void TransactionHeaderNextStepsThroughTheHeaders()
        {
            Helpers.Sql("INSERT INTO TransactionHeaders (InvoiceNo) VALUES (@0), (@1), (@2)", _name + "a", _name + "b", _name + "c");
            long first = (long)Helpers.Sql("SELECT ID FROM TransactionHeaders WHERE InvoiceNo = @0", _name + "a");
            // The filter carried in the query limits Next to the three headers with this prefix.
            _site.Get("Admin/TransactionHeaderDetail.aspx?FilterExpressions=" + Uri.EscapeDataString("InvoiceNo LIKE '" + _name + "%'") + "&ID=" + first);
            _site.Submit("NextButton");
            Assert.Contains("<td>" + _name + "b</td>", _site.Html);
            _site.Submit("NextButton");
            Assert.Contains("<td>" + _name + "c</td>", _site.Html);
        }

        [Fact]
        public void VendPointsAreListed()
        {
            Helpers.Sql("INSERT INTO VendPoints (Name, LocationID) VALUES (@0, 2)", _name);
            // Expects the name next to LocationID 2, in adjacent cells.
            Assert.True(_site.GridShows("VendPoints", "<td>" + _name + "</td><td>2</td>"));
        }

        [Fact]
        public void VerifyUserResponsesAreListed()
        {
            Helpers.Sql("INSERT INTO VerifyUserResponses (PersonID, Response, ResponseDateTime) VALUES (1, @0, '2026-12-01 10:00:00')", _name);
            Assert.True(_site.GridShows("VerifyUserResponses", "<td>1</td><td>" + _name + "</td><td>01/12/2026 00:00:00</td>"));
        }

        /// <summary>
        /// The messages of this test's entries in the order that the grid's pages show them,
        /// from its first page to its last; and the number of pages they stand on.
        /// </summary>
        private (string Order, int Pages) LogEntriesShown()
        {
            // Picks the pager's first-page argument, which may be Page$First or Page$1; &#39; is
            // the encoded quote that ends the argument in the postback script, and the postback
            // happens only when such a link is present.
            string firstPage = _site.Html.Contains("Page$First&#39;") ? "Page$First" : "Page$1";
            if (_site.Html.Contains(firstPage + "&#39;"))
            {
                _site.PostBack("GvControl", firstPage);
            }
            // The pager header reads Page 1/N, where N is the total page count.
            int pages = int.Parse(Regex.Match(_site.Html, "<th scope=\"col\">Page 1/(\\d+)</th>").Groups[1].Value);
            var order = new StringBuilder();
            int pagesShowing = 0;
            for (int page = 1; page <= pages; page++)
            {
                if (page > 1)
                {
                    _site.PostBack("GvControl", "Page$" + page);
                }
                // Every log entry is expected at Info level, ten per page: with 23 entries, page 3
                // should hold 23 - 20 = 3 Info rows.
                Assert.Equal(Math.Min(10, (int)(long)Helpers.Sql("SELECT COUNT(*) FROM LogEntries") - (page - 1) * 10), Regex.Matches(_site.Html, "<td>Info</td>").Count);
                MatchCollection shown = Regex.Matches(_site.Html, "<td>" + _name + "(\\d+)</td>");
                // Counts only the pages that hold at least one of this test's entries.
                pagesShowing += shown.Count > 0 ? 1 : 0;
                order.Append(string.Concat(shown.Cast<Match>().Select(m => m.Groups[1].Value + " ")));
            }
            return (order.ToString().Trim(), pagesShowing);
        }

        [Fact]
        public void LogEntriesArePagedAndSortBothWays()
        {
            // All eleven numbers have two digits, so sorting the messages as text gives the same
            // order as sorting the numbers.
            int[] numbers = { 13, 20, 10, 17, 11, 19, 14, 12, 18, 15, 16 };
            foreach (int i in numbers)
            {
                Helpers.Sql("INSERT INTO LogEntries (LogDateTime, Level, Message) VALUES ('2026-12-01 10:00:00', 'Info', @0)", _name + i);
            }
            _site.Get("Admin/LogEntries.aspx");
            // Unsorted, the entries appear in insertion order, and the eleven of them cover two
            // pages.
            Assert.Equal((string.Join(" ", numbers), 2), LogEntriesShown());

            _site.PostBack("GvControl", "Sort$Message");
            Assert.Equal((string.Join(" ", numbers.OrderBy(i => i)), 2), LogEntriesShown());
            // A second sort on the same column reverses the order; only the order is checked then.
            _site.PostBack("GvControl", "Sort$Message");
            Assert.Equal(string.Join(" ", numbers.OrderByDescending(i => i)), LogEntriesShown().Order);
        }
    }
}
