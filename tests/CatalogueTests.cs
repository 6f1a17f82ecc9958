/*
 * Exercises the catalogue admin pages as the admin account and the public product listings as a
 * visitor. Add inserts a record through a detail page and returns its new ID; AddFindStepEdit runs
 * the same add, find, step and edit round for each simple entity; the other tests check labels,
 * linked price histories, searched and sorted stepping, validation and the listings. A random
 * _name prefix marks each test's own rows.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace FenviTec.Publisher.UI.Web.Tests
{
    /// <summary>
    /// The catalogue's grid and detail pages and the product listings.
    /// </summary>
    public class CatalogueTests
    {
        private readonly SiteClient _site = Helpers.SignIn("admin", "changeme");
        private readonly string _name = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// ID=0 opens the detail page for a new record; after the insert, the redirected URL
        /// carries the new ID, and without one int.Parse throws.
        /// </summary>
        private int Add(string entity, params (string, string)[] fields)
        {
            _site.Get("Admin/" + entity + "Detail.aspx?ID=0");
            _site.Submit("InsertButton", fields);
            return int.Parse(Regex.Match(_site.Url.Query, "ID=(\\d+)").Groups[1].Value);
        }

        /// <summary>
        /// Adds two records on the detail page, finds them in the grid, steps between them with
        /// Previous and Next (within a filter of the two) and edits the second.
        /// </summary>
        private void AddFindStepEdit(string entity, string grid, string field, params (string, string)[] more)
        {
            // Enumerable.Append leaves more unchanged, so both records get the same extra fields
            // and differ only in the suffix a or b.
            int first = Add(entity, more.Append((field + "Field", _name + "a")).ToArray());
            int second = Add(entity, more.Append((field + "Field", _name + "b")).ToArray());
            // Both records must appear in the entity's grid.
            Assert.True(_site.GridShows(grid, _name + "a"));
            Assert.True(_site.GridShows(grid, _name + "b"));

            // The LIKE filter on the prefix limits Prev and Next to the two records added here.
            _site.Get("Admin/" + entity + "Detail.aspx?FilterExpressions=" + Uri.EscapeDataString(field + " LIKE '" + _name + "%'") + "&ID=" + second);
            _site.Submit("PrevButton");
            // The ID is the last query parameter, after the filter.
            Assert.EndsWith("&ID=" + first, _site.Url.Query);
            Assert.Contains(_name + "a", _site.Html);
            _site.Submit("NextButton");
            Assert.EndsWith("&ID=" + second, _site.Url.Query);

            _site.Submit("EditButton");
            // The edited value then shows on the detail page.
            _site.Submit("UpdateButton", (field + "Field", _name + "c"));
            Assert.Contains("<td>" + _name + "c</td>", _site.Html);
        }

        [Fact]
        public void Manufacturers() => AddFindStepEdit("Manufacturer", "Manufacturers", "ManufacturerName");

        [Fact]
        public void Suppliers() => AddFindStepEdit("Supplier", "Suppliers", "SupplierName");

        [Fact]
        public void ProductCategories() => AddFindStepEdit("ProductCat", "ProductCats", "Name");

        [Fact]
        public void ProductSubCategories() => AddFindStepEdit("ProductSubCat", "ProductSubCats", "Name");

        /// <summary>
        /// Prices also need a Name, given as Retail.
        /// </summary>
        [Fact]
        public void Prices() => AddFindStepEdit("Price", "Prices", "Code", ("NameField", "Retail"));

        [Fact]
        public void Products()
        {
            int category = Add("ProductCat", ("NameField", _name + " tools"));
            // The product is tied to a new category and given a cost price and a purchase date.
            AddFindStepEdit("Product", "Products", "ProductName", ("ProductCatIDField", category.ToString()), ("CostPriceField", "3.5"), ("PurchasedField", "01/12/2026"));

            // The category is shown by its name, not by its ID.
            Assert.Contains("<span id=\"ctl00_MainContent_DvProduct_DvControl_ProductCatIDLabel\">" + _name + " tools</span>", _site.Html);
            Assert.Contains("<td>3.5</td>", _site.Html);
            Assert.Contains("<td>01/12/2026</td>", _site.Html);
            // Another date cell reads 01/01/0001, DateTime's smallest value.
            Assert.Contains("<td>01/01/0001</td>", _site.Html);
        }

        [Fact]
        public void PriceHistories()
        {
            int product = Add("Product", ("ProductNameField", _name + " widget"));
            AddFindStepEdit("PriceHistory", "PriceHistories", "Name", ("ProductIDField", product.ToString()), ("AmountField", "2.5"));
            // The product shows by name, after a colon and a space.
            Assert.Contains("<span id=\"ctl00_MainContent_DvPriceHistory_DvControl_ProductIDLabel\">: " + _name + " widget</span>", _site.Html);
        }

        [Fact]
        public void ProductsWithPricesLinkToTheirPriceHistories()
        {
            int product = Add("Product", ("ProductNameField", _name), ("ProductCodeField", _name), ("ModelNoField", _name + " and Co"));
            int price = Add("Price", ("CodeField", _name + "&A"));
            // One history belongs to the product; the other, under ProductID 0, shares the price
            // but must not appear behind the product's link.
            Add("PriceHistory", ("ProductIDField", product.ToString()), ("PriceIDField", price.ToString()), ("NameField", "Single"), ("AmountField", "4.25"));
            Add("PriceHistory", ("ProductIDField", "0"), ("PriceIDField", price.ToString()), ("NameField", "Other product"), ("AmountField", "1"));

            // The link text is the HTML-encoded price code and the amount, so "&A" shows as
            // &amp;A.
            Assert.True(_site.GridShows("ProductsPrices", _name + "&amp;A 4.25</a>"));
            _site.Submit("SearchShowButton");
            _site.Submit("SearchSubmitButton", ("ModelNoField", _name + " and Co"));
            Assert.Contains(_name + "&amp;A 4.25</a>", _site.Html);
            // Finds the control name of the row whose first data cell starts with this product's
            // name, so that its link can be posted back.
            string row = Regex.Match(_site.Html, "GvControl_(ctl\\d+)_SelectButton[^<]*</a></td><td>" + _name).Groups[1].Value;
            _site.PostBack(row + "$LinkButton", "");

            // Decoding the query, with + read as a space, shows a filter on both this product and
            // this price code.
            Assert.Contains("FilterExpressions=ProductID=" + product + " and Code=" + _name + "&amp;A&", Uri.UnescapeDataString(_site.Url.Query.Replace('+', ' ')));
            Assert.Contains("<td>Single</td>", _site.Html);
            Assert.DoesNotContain("Other product", _site.Html);
        }

        [Fact]
        public void SearchedGridStepsWithinTheSearchAndRequiredFields()
        {
            int tools = Add("ProductCat", ("NameField", _name + "1"));
            Add("Product", ("ProductNameField", _name + "x"), ("ProductCatIDField", tools.ToString()));
            Add("Product", ("ProductNameField", _name + "y"));
            Add("Product", ("ProductNameField", _name + "z"), ("ProductCatIDField", tools.ToString()));
            _site.Get("Admin/Products.aspx");
            _site.Submit("SearchShowButton");
            // The search keeps the products in the category and drops the one without it.
            _site.Submit("SearchSubmitButton", ("ProductCatField", tools.ToString()));
            Assert.Contains(_name + "x", _site.Html);
            Assert.DoesNotContain(_name + "y", _site.Html);

            _site.PostBack(Regex.Match(_site.Html, "GvControl_(ctl\\d+)_SelectButton[^<]*</a></td><td>[^<]*</td><td>" + _name + "x").Groups[1].Value + "$SelectButton", "");
            // Next from x moves to z, skipping y, which the search excluded, so stepping follows
            // the searched set.
            _site.Submit("NextButton");
            Assert.Contains("<td>" + _name + "z</td>", _site.Html);

            _site.Get("Admin/ManufacturerDetail.aspx?ID=0");
            // An empty required name is refused with a message, and the form stays in insert mode.
            _site.Submit("InsertButton", ("ManufacturerNameField", ""));
            Assert.Contains("Enter the name.", _site.Html);
            Assert.Contains("InsertButton", _site.Html);
        }

        [Fact]
        public void PriceHistoryDetailStepsInTheGridsSortOrder()
        {
            // Product b is added before a, and so is its history, so insertion order and name
            // order differ.
            int second = Add("Product", ("ProductNameField", _name + "b"));
            int first = Add("Product", ("ProductNameField", _name + "a"));
            Add("PriceHistory", ("ProductIDField", second.ToString()), ("NameField", _name + " of b"));
            Add("PriceHistory", ("ProductIDField", first.ToString()), ("NameField", _name + " of a"));
            _site.Get("Admin/PriceHistories.aspx");
            _site.PostBack("GvControl", "Sort$ProductName");
            Assert.True(_site.PagesOnTo(_name + " of a"));

            _site.PostBack(Regex.Match(_site.Html, "GvControl_(ctl\\d+)_SelectButton[^<]*</a></td><td>" + _name + "a").Groups[1].Value + "$SelectButton", "");
            // Next goes to b's history, following the grid's sort by product name rather than
            // insertion order.
            _site.Submit("NextButton");
            Assert.Contains("<td>" + _name + " of b</td>", _site.Html);
        }

        [Fact]
        public void ProductListingShowsTheProducts()
        {
            Add("Product", ("ProductNameField", _name), ("ProductDescriptionField", "A fine thing"));
            // A fresh client with no sign-in sees the public listing.
            var visitor = new SiteClient();
            visitor.Get("Products.aspx");
            Assert.Contains("<strong>" + _name + "</strong>", visitor.Html);
            Assert.Contains("A fine thing", visitor.Html);
        }

        [Fact]
        public void ProductsWithPriceOptionsListTheirOptionsInOrder()
        {
            int product = Add("Product", ("ProductNameField", _name + "p"));
            int bare = Add("Product", ("ProductNameField", _name + "q"));
            // The options are added out of order, Ordinal 2 before Ordinal 1.
            Add("PriceHistory", ("ProductIDField", product.ToString()), ("NameField", "Ten"), ("AmountField", "9"), ("MerchantCodeField", "M10"), ("OrdinalField", "2"));
            Add("PriceHistory", ("ProductIDField", product.ToString()), ("NameField", "One"), ("AmountField", "1"), ("MerchantCodeField", "M1"), ("OrdinalField", "1"));
            var visitor = new SiteClient();
            visitor.Get("ProductsPrices.aspx");

            // Non-greedy and Singleline, this takes the HTML from the product's name to the first
            // </select> after it.
            string options = Regex.Match(visitor.Html, _name + "p</strong>.*?</select>", RegexOptions.Singleline).Value;
            // The options are listed by Ordinal, One before Ten, with the merchant code as each
            // value.
            Assert.Matches("<option value=\"M1\">One</option>\\s*<option value=\"M10\">Ten</option>", options);
            // A product without price histories gets no drop-down.
            Assert.DoesNotContain("<select", Regex.Match(visitor.Html, _name + "q</strong>.*?</li>", RegexOptions.Singleline).Value);
        }
    }
}
