/*
 * Binds each entity pair to the generic manager EmBase and, where the defaults don't fit, changes
 * the base's field-name settings in the constructor. TextFieldNames, KeyFieldName and
 * OrdinalFieldName take column names as strings, comma-separated when there are several. Nothing
 * here checks them against the row's properties, so renaming a property also means changing its
 * string. EmPriceHistories redirects its reads through a view, and EmUserMessages adds keyed
 * lookups whose texts have their placeholders filled from configuration and a person.
 */
using System.Configuration;
using System.Reflection;
using System.Text;
using System.Web;
using FenviTec.Publisher.Data.Entities;

namespace FenviTec.Publisher.Data.Managers
{
    public class EmCountries : EmBase<Countries, CountriesCountry> { }

    public class EmLocations : EmBase<Locations, LocationsLocation> { }

    public class EmLogEntries : EmBase<LogEntries, LogEntriesLogEntry> { }

    public class EmManufacturers : EmBase<Manufacturers, ManufacturersManufacturer>
    {
        public EmManufacturers()
        {
            TextFieldNames = "ManufacturerName";
        }
    }

    public class EmOrganisations : EmBase<Organisations, OrganisationsOrganisation>
    {
        public EmOrganisations()
        {
            TextFieldNames = "OrganisationName";
            // OrganisationsOrganisation has no Ordinal column, so the name column stands in as the
            // ordinal field.
            OrdinalFieldName = "OrganisationName";
        }
    }

    public class EmPrices : EmBase<Prices, PricesPrice>
    {
        public EmPrices()
        {
            KeyFieldName = "Code";
        }
    }

    public class EmPriceHistories : EmBase<PriceHistories, PriceHistoriesPriceHistory>
    {
        /// <summary>
        /// The price histories grid sorts and filters by the view's fields, e.g. ProductName
        /// and Code, and the detail steps through the rows in that order.
        /// </summary>
        public EmPriceHistories()
        {
            // The view name comes from the collection type's name, so renaming
            // PriceHistoriesPriceCode changes which view is read. Rows come back as
            // PriceHistoriesPriceHistoryPriceCode, which extends this manager's row type and so
            // still fits it.
            SelectThrough(typeof(PriceHistoriesPriceCode).Name, typeof(PriceHistoriesPriceHistoryPriceCode));
        }
    }

    public class EmPriceHistoriesPriceCodes : EmBase<PriceHistoriesPriceCode, PriceHistoriesPriceHistoryPriceCode>
    {
        public PriceHistoriesPriceHistoryPriceCode[] SelectPriceHistoriesPriceCodes(string filterExpressions)
        {
            // Only the filter is given; the two leading arguments stay null.
            return Select(null, null, filterExpressions);
        }
    }

    public class EmProductCats : EmBase<ProductCats, ProductCatsProductCat> { }

    public class EmProductSubCats : EmBase<ProductSubCats, ProductSubCatsProductSubCat> { }

    public class EmProducts : EmBase<Products, ProductsProduct>
    {
        public EmProducts()
        {
            TextFieldNames = "ProductCode,ProductName";
        }
    }

    public class EmProductsPrices : EmBase<ProductsPrices, ProductsProductPrices> { }

    public class EmSuppliers : EmBase<Suppliers, SuppliersSupplier>
    {
        public EmSuppliers()
        {
            TextFieldNames = "SupplierName";
        }
    }

    public class EmTransactionHeaders : EmBase<TransactionHeaders, TransactionHeadersTransactionHeader>
    {
        public EmTransactionHeaders()
        {
            // EmTransactions and EmTransactionsDetail share InvoiceNo as their key field, and that
            // shared key is what lets a header find its lines.
            KeyFieldName = "InvoiceNo";
        }
    }

    public class EmTransactions : EmBase<Transactions, TransactionsTransaction>
    {
        public EmTransactions()
        {
            KeyFieldName = "InvoiceNo";
        }
    }

    public class EmTransactionsDetail : EmBase<TransactionsDetails, TransactionsDetailsTransactionDetail>
    {
        public EmTransactionsDetail()
        {
            KeyFieldName = "InvoiceNo";
        }
    }

    public class EmVendPoints : EmBase<VendPoints, VendPointsVendPoint> { }

    public class EmVerifyUserResponses : EmBase<VerifyUserResponses, VerifyUserResponsesVerifyUserResponse> { }

    /// <summary>
    /// The site's stored texts (meta tags, e-mail subjects and bodies), by key.
    /// </summary>
    public class EmUserMessages : EmBase<UserMessages, UserMessagesUserMessage>
    {
        public UserMessagesUserMessage SelectChildByKey(string key)
        {
            // A missing key gives null, and both personalised lookups below return that null
            // instead of filling a template.
            return SelectChildBy("MessageKey", key);
        }

        public string SelectPersonalisedMessageByKey(string key, PeoplePerson person)
        {
            UserMessagesUserMessage message = SelectChildByKey(key);
            return message == null ? null : ReplaceValues(message.Message, person);
        }

        /// <summary>
        /// Templates hold markup, stored encoded: it is decoded before the values go in.
        /// </summary>
        public string SelectPersonalisedTemplateMessageByKey(string key, PeoplePerson person)
        {
            UserMessagesUserMessage message = SelectChildByKey(key);
            // Decoding happens before the values go in, so a person value containing entity text
            // such as &amp; stays as typed and is not decoded.
            return message == null ? null : ReplaceValues(HttpUtility.HtmlDecode(message.Message), person);
        }

        /// <summary>
        /// Replaces {Person.Field} with the person's field, {Website.Name} with the domain name
        /// and {Organisation.Name} with the organisation's name.
        /// </summary>
        public static string ReplaceValues(string text, PeoplePerson person)
        {
            if (text == null)
            {
                return null;
            }
            var result = new StringBuilder(text);
            // A missing Domain_Name setting is null, and StringBuilder.Replace with a null new
            // value simply removes the placeholder.
            result.Replace("{Website.Name}", ConfigurationManager.AppSettings["Domain_Name"]);
            // Underscores in Organisation_Name become spaces, so A_B_C gives "A B C". The ?? guard
            // keeps string.Replace from being called on a null setting.
            result.Replace("{Organisation.Name}", (ConfigurationManager.AppSettings["Organisation_Name"] ?? string.Empty).Replace('_', ' '));
            foreach (PropertyInfo property in typeof(PeoplePerson).GetProperties())
            {
                // With a null person, every {Person.…} placeholder becomes empty text rather than
                // staying in the message.
                object value = person == null ? null : property.GetValue(person, null);
                // Values go through ToString, so NoTimesLoggedIn 3 gives "3", and a null string
                // property gives empty text.
                result.Replace("{Person." + property.Name + "}", value == null ? string.Empty : value.ToString());
            }
            return result.ToString();
        }
    }
}
