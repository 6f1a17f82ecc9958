/*
 * Checks the data layer and the authentication helper against a fresh SQLite database that the
 * constructor rebuilds and seeds with two products before every test. Most tests go through Codes,
 * which runs a product select with a filter, a sort column and a direction and keeps only the
 * product codes in the order returned. The filter tests cover each comparison operator, quoted and
 * unquoted values and day-first dates, and they check that an unknown column or a malformed value
 * gives an empty result and a message on the manager. The cookie test runs in a separate AppDomain
 * and passes its results back as AppDomain data.
 */
using System;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using FenviTec.Publisher.Data.Entities;
using FenviTec.Publisher.Data.Managers;
using FenviTec.Publisher.UI.Web.Controllers;
using Xunit;

namespace FenviTec.Publisher.UI.Web.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, which matters because CreateFresh
    /// changes AppDomain data and the thread culture.
    /// </summary>
    [Collection("Database")]
    public class DataTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own manager and, through
        /// the constructor, its own database.
        /// </summary>
        private readonly EmProducts _products = new EmProducts();

        public DataTests()
        {
            Database.CreateFresh();
            // A1 has location 1 and cost 3.5, on the boundary that the >= and > filters test; B2's
            // name holds an apostrophe for the quoting case, and its purchase time has a time
            // part.
            _products.Insert(new ProductsProduct { ProductCode = "A1", ProductName = "Anvil", ModelNo = "AN-1", LocationID = 1, CostPrice = 3.5m, Purchased = new DateTime(2026, 12, 1) });
            _products.Insert(new ProductsProduct { ProductCode = "B2", ProductName = "Bolt's", ModelNo = "BO-2", LocationID = 2, CostPrice = 10m, Purchased = new DateTime(2026, 12, 20, 9, 30, 0) });
        }

        private string[] Codes(string filter, string sort = null, string direction = null)
        {
            // The arguments are passed in the order sort, direction, filter, and a null filter or
            // sort leaves that part out.
            return _products.Select(sort, direction, filter).Select(p => p.ProductCode).ToArray();
        }

        [Fact]
        public void GetNewPinStoresAndReturnsDigitsOfTheConfiguredLength()
        {
            var people = new EmPeople();
            var person = new PeoplePerson { Name = "Ann", Username = "ann", Email = "ann@localhost" };
            people.InsertPerson(person, "secret");

            string pin = new Authentication().GetNewPin(person);

            // The PIN must be exactly six digits, with no sign or padding characters.
            Assert.Matches("^[0-9]{6}$", pin);
            // The PIN is read back from the stored row, so it must be saved as well as returned.
            Assert.Equal(pin, people.SelectChildById(person.ID).Pin);
        }

        [Fact]
        public void FilterOperatorsQuotedAndDateValues()
        {
            Assert.Equal(new[] { "A1" }, Codes("LocationID = 1"));
            // Operators must parse with or without spaces around them.
            Assert.Equal(new[] { "B2" }, Codes("LocationID=2"));
            Assert.Equal(new[] { "B2" }, Codes("CostPrice > 3.5"));
            Assert.Equal(new[] { "A1" }, Codes("LocationID <> 2"));
            // Both rows match because the bounds are inclusive: A1's cost of 3.5 meets >= 3.5.
            Assert.Equal(new[] { "A1", "B2" }, Codes("CostPrice >= 3.5 and LocationID <= 2"));
            Assert.Equal(new[] { "B2" }, Codes("ModelNo LIKE 'BO%'"));
            // A doubled single quote inside a quoted value stands for one apostrophe.
            Assert.Equal(new[] { "B2" }, Codes("ProductName='Bolt''s'"));
            // Bare text without quotes is accepted as a string value.
            Assert.Equal(new[] { "A1" }, Codes("ProductName = Anvil and LocationID = 1"));
            // The date is read day first, which holds only under the en-GB culture that
            // CreateFresh sets.
            Assert.Equal(new[] { "B2" }, Codes("Purchased > 14/12/2026 00:00:00"));
            Assert.Equal(new[] { "A1" }, Codes("Purchased < 02/12/2026 00:00:00"));
            // With no filter, sorting descending by code gives B2 before A1.
            Assert.Equal(new[] { "B2", "A1" }, Codes(null, "ProductCode", "Descending"));
        }

        [Fact]
        public void AFieldTheRowLacksOrABadValueIsRefused()
        {
            Assert.Empty(Codes("Colour = red"));
            Assert.Contains("Colour", _products.Message);
            // The message names the column but must not pass on the database's own error text.
            Assert.DoesNotContain("no such column", _products.Message);

            // A value with trailing text after the number is refused as a whole, and no part of
            // the filter runs.
            Assert.Empty(Codes("LocationID = 1; DROP TABLE Products"));
            Assert.Contains("is not a value of LocationID", _products.Message);

            // An unknown sort column is refused like an unknown filter column.
            Assert.Empty(Codes(null, "Colour", "Ascending"));
            // Afterwards an unfiltered select still returns both seeded rows, so the refused
            // queries changed nothing.
            Assert.Equal(2, Codes(null).Length);
        }

        [Fact]
        public void AnInsertedRowComesBackBySelectById()
        {
            var product = new ProductsProduct { ProductCode = "C3", ProductName = "Chain", CostPrice = 2.25m, Purchased = new DateTime(2026, 11, 5), LocationID = 2 };
            int id = _products.Insert(product);

            ProductsProduct stored = _products.SelectChildById(id);

            Assert.True(id > 0);
            // Comparing arrays checks every field in one assertion, including the decimal scale
            // and the date's round trip.
            Assert.Equal(new object[] { "C3", "Chain", 2.25m, new DateTime(2026, 11, 5), 2 },
                new object[] { stored.ProductCode, stored.ProductName, stored.CostPrice, stored.Purchased, stored.LocationID });
            Assert.Equal(id, _products.Select(id).Single().ID);
        }

        [Fact]
        public void AnUpdateOfAMissingRowStoresNothing()
        {
            // Updating an ID that no row has returns 0 affected rows, and the message names that
            // ID.
            Assert.Equal(0, _products.Update(new ProductsProduct { ID = 99, ProductCode = "Z9" }));
            Assert.Contains("99", _products.Message);
            Assert.Equal(2, Codes(null).Length);
        }

        [Fact]
        public void AuthenticationCookieCarriesThePersonAndRolesAndPersistsOnlyWhenRemembered()
        {
            // Once a request is current, System.Web reads the settings of the whole AppDomain
            // from its own files, so the cookies are made in a domain of their own.
            AppDomain domain = AppDomain.CreateDomain("cookies", null, AppDomain.CurrentDomain.SetupInformation);
            domain.DoCallBack(MakeAuthenticationCookies);
            var tickets = (string[])domain.GetData("tickets");
            AppDomain.Unload(domain);

            // Each entry reads ticket name, user data, persistence and person ID; only the second
            // ticket, made with RememberMe set, is persistent.
            Assert.Equal(new[] { "7|Admin,User|False|7", "7|Admin,User|True|7" }, tickets);
        }

        private static void MakeAuthenticationCookies()
        {
            // Give System.Web an application root in the test output folder and a virtual root of
            // "/" before it builds a context.
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            // A context whose response writes to a StringWriter, so cookies added by
            // CreateAuthenticationCookie can be read back from Response.Cookies.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new System.IO.StringWriter()));
            var person = new PeoplePerson { ID = 7, SessionGUID = "9b2f", Roles = "Admin,User", RegisteredWebsite = "/" };
            AppDomain.CurrentDomain.SetData("tickets", new[] { false, true }.Select(rememberMe =>
            {
                person.RememberMe = rememberMe;
                new Authentication().CreateAuthenticationCookie(person);
                // The cookie value is the encrypted ticket; decrypting it shows what a later
                // request would carry.
                FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(HttpContext.Current.Response.Cookies[FormsAuthentication.FormsCookieName].Value);
                // A request that carries the ticket is the person's.
                HttpContext.Current.User = new GenericPrincipal(new FormsIdentity(ticket), new string[0]);
                // GetPersonId is called only after User is set, so it reads the ID from the ticket
                // on the current principal.
                return ticket.Name + "|" + ticket.UserData + "|" + ticket.IsPersistent + "|" + new Authentication().GetPersonId();
            }).ToArray());
        }
    }
}
