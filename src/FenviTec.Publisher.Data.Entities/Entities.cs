/*
 * Defines the row shapes that the data managers read and write. Each empty collection class only
 * pairs a name with its row type through IDataEntities<T>, or ITransactionHeaders<T> for the
 * transaction headers, and each manager passes such a pair as EmBase's two type arguments. Rows
 * are plain mutable property bags with no logic, so a column change is made here and in the schema
 * together. Two view rows extend table rows by inheritance, so a view row can be passed wherever
 * its table row is expected. PeoplePerson's properties are also read by reflection to fill message
 * placeholders.
 */
using System;
using FenviTec.Publisher.Data.Interfaces;

namespace FenviTec.Publisher.Data.Entities
{
    // Each parent type names a table or view in App_Data/schema.sql; the public properties of
    // its row type are the columns.

    public class People : IDataEntities<PeoplePerson> { }

    /// <summary>
    /// EmUserMessages.ReplaceValues reads every public property here by reflection, and each one
    /// becomes a {Person.PropertyName} placeholder. Renaming a property therefore leaves the old
    /// placeholder unreplaced in stored messages, and adding one makes a new placeholder available
    /// at once.
    /// </summary>
    public class PeoplePerson : IDataEntity
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Organisation { get; set; }
        public string Email { get; set; }
        public string Username { get; set; }
        public string MobileNo { get; set; }
        /// <summary>
        /// DateTime is not nullable, so a date that was never set holds DateTime.MinValue, and that
        /// is the value a message placeholder for this field renders.
        /// </summary>
        public DateTime DateOfBirthDateTime { get; set; }
        public string Password { get; set; }
        public string Seed { get; set; }
        public string Pin { get; set; }
        /// <summary>
        /// Booleans reach message placeholders through ToString, so true appears as True and false
        /// as False.
        /// </summary>
        public bool ReceiveEmail { get; set; }
        public bool RememberMe { get; set; }
        public bool UserChangedDetails { get; set; }
        public bool Active { get; set; }
        public DateTime ActiveChangeDateTime { get; set; }
        public bool AcceptedTermsAndConditions { get; set; }
        public bool AcceptedPrivacyPolicy { get; set; }
        public bool DirectDebitSetup { get; set; }
        public string SessionGUID { get; set; }
        public string Roles { get; set; }
        public string RegisteredWebsite { get; set; }
        public string DefaultURL { get; set; }
        public int NoTimesLoggedIn { get; set; }
        public DateTime LastLoginDateTime { get; set; }
        public DateTime RegisteredDateTime { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string TelNo { get; set; }
        public string BankName { get; set; }
        public string BankAddress1 { get; set; }
        public string BankAddress2 { get; set; }
        public string BankAddress3 { get; set; }
        public string BankCity { get; set; }
        public string BankRegion { get; set; }
        public string BankPostalCode { get; set; }
        public string BankSortCode { get; set; }
        public string BankAccountNo { get; set; }
    }

    public class UserMessages : IDataEntities<UserMessagesUserMessage> { }

    /// <summary>
    /// Found by MessageKey through EmUserMessages.SelectChildByKey. Message may contain
    /// {Website.Name}, {Organisation.Name} and {Person.…} placeholders and, for templates,
    /// HTML-encoded markup.
    /// </summary>
    public class UserMessagesUserMessage : IDataEntity
    {
        public int ID { get; set; }
        public string MessageKey { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// The values of the form dropdowns (titles, days, months), grouped by FormKey.
    /// </summary>
    public class FormValues : IDataEntities<FormValuesFormValue> { }

    /// <summary>
    /// Text and Value are separate strings, so the text an option shows and the value it carries
    /// can differ.
    /// </summary>
    public class FormValuesFormValue : IDataEntity
    {
        public int ID { get; set; }
        public string FormKey { get; set; }
        public string Text { get; set; }
        public string Value { get; set; }
        public int Ordinal { get; set; }
    }

    public class Organisations : IDataEntities<OrganisationsOrganisation> { }

    /// <summary>
    /// EmOrganisations uses OrganisationName as its text field and also as its ordinal field,
    /// because this row has no Ordinal column of its own.
    /// </summary>
    public class OrganisationsOrganisation : IDataEntity
    {
        public int ID { get; set; }
        public string OrganisationName { get; set; }
    }

    public class Locations : IDataEntities<LocationsLocation> { }

    public class LocationsLocation : IDataEntity
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    public class Countries : IDataEntities<CountriesCountry> { }

    public class CountriesCountry : IDataEntity
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    public class Manufacturers : IDataEntities<ManufacturersManufacturer> { }

    /// <summary>
    /// EmManufacturers names ManufacturerName as its text field.
    /// </summary>
    public class ManufacturersManufacturer : IDataEntity
    {
        public int ID { get; set; }
        public string ManufacturerName { get; set; }
    }

    public class Suppliers : IDataEntities<SuppliersSupplier> { }

    /// <summary>
    /// EmSuppliers names SupplierName as its text field.
    /// </summary>
    public class SuppliersSupplier : IDataEntity
    {
        public int ID { get; set; }
        public string SupplierName { get; set; }
    }

    public class ProductCats : IDataEntities<ProductCatsProductCat> { }

    public class ProductCatsProductCat : IDataEntity
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    public class ProductSubCats : IDataEntities<ProductSubCatsProductSubCat> { }

    public class ProductSubCatsProductSubCat : IDataEntity
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    public class Products : IDataEntities<ProductsProduct> { }

    /// <summary>
    /// EmProducts names ProductCode and ProductName as its text fields. Related rows are held only
    /// as int IDs, so a link that was never set holds 0.
    /// </summary>
    public class ProductsProduct : IDataEntity
    {
        public int ID { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string ProductDescription { get; set; }
        public string ModelNo { get; set; }
        public string SerialNo { get; set; }
        public string PatAutoTest { get; set; }
        public int LocationID { get; set; }
        public int ProductCatID { get; set; }
        public int ProductSubCatID { get; set; }
        public int ManufacturerID { get; set; }
        public int SupplierID { get; set; }
        public int CountryOfOriginID { get; set; }
        public decimal CaseWeight { get; set; }
        public decimal CostPrice { get; set; }
        /// <summary>
        /// Purchased and Disposed are not nullable, so a product with no disposal recorded still
        /// holds a date, DateTime.MinValue by default.
        /// </summary>
        public DateTime Purchased { get; set; }
        public DateTime Disposed { get; set; }
        public string ProductNotes { get; set; }
    }

    public class Prices : IDataEntities<PricesPrice> { }

    /// <summary>
    /// EmPrices uses Code, not ID, as its key field.
    /// </summary>
    public class PricesPrice : IDataEntity
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A product's price options: each has a price code, an amount and the merchant's code.
    /// </summary>
    public class PriceHistories : IDataEntities<PriceHistoriesPriceHistory> { }

    /// <summary>
    /// This is also the base of PriceHistoriesPriceHistoryPriceCode, so any property added here is
    /// inherited by the view row. Because EmPriceHistories reads through that view, the view must
    /// return the new column too.
    /// </summary>
    public class PriceHistoriesPriceHistory : IDataEntity
    {
        public int ID { get; set; }
        public int ProductID { get; set; }
        public int PriceID { get; set; }
        public string Name { get; set; }
        public decimal Amount { get; set; }
        public string MerchantCode { get; set; }
        public int Ordinal { get; set; }
    }

    /// <summary>
    /// A view: price histories with their price code and the product's search fields.
    /// </summary>
    public class PriceHistoriesPriceCode : IDataEntities<PriceHistoriesPriceHistoryPriceCode> { }

    /// <summary>
    /// Adds the price code and the product fields that the price histories grid filters on, such as
    /// LocationID and ManufacturerID, which the table row lacks. Inheritance lets these rows stand
    /// in for table rows.
    /// </summary>
    public class PriceHistoriesPriceHistoryPriceCode : PriceHistoriesPriceHistory
    {
        public string Code { get; set; }
        public string ProductName { get; set; }
        public string ModelNo { get; set; }
        public int LocationID { get; set; }
        public int ProductCatID { get; set; }
        public int ProductSubCatID { get; set; }
        public int SupplierID { get; set; }
        public int ManufacturerID { get; set; }
    }

    /// <summary>
    /// A view: each product with the code and amount of its first price option.
    /// </summary>
    public class ProductsPrices : IDataEntities<ProductsProductPrices> { }

    /// <summary>
    /// Not derived from ProductsProduct, so it carries only the columns listed here and none of the
    /// product's dates, cost or notes.
    /// </summary>
    public class ProductsProductPrices : IDataEntity
    {
        public int ID { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string ProductDescription { get; set; }
        public string ModelNo { get; set; }
        public int LocationID { get; set; }
        public int ProductCatID { get; set; }
        public int ProductSubCatID { get; set; }
        public int SupplierID { get; set; }
        public int ManufacturerID { get; set; }
        public string Code { get; set; }
        public decimal Amount { get; set; }
    }

    /// <summary>
    /// Declared with ITransactionHeaders rather than IDataEntities, yet EmTransactionHeaders still
    /// passes it to EmBase as the collection type.
    /// </summary>
    public class TransactionHeaders : ITransactionHeaders<TransactionHeadersTransactionHeader> { }

    /// <summary>
    /// InvoiceNo is the key field of this row's manager and of both line managers, so it is the
    /// column that joins a header to its lines.
    /// </summary>
    public class TransactionHeadersTransactionHeader : ITransactionHeadersTransactionHeader
    {
        public int ID { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime TransactionDateTime { get; set; }
        public int OrgID { get; set; }
        public int PersonID { get; set; }
        public int DelOrgID { get; set; }
        public int DelPersonID { get; set; }
        public string Title { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public int LocationID { get; set; }
    }

    /// <summary>
    /// The lines of the transactions, by InvoiceNo.
    /// </summary>
    public class TransactionsDetails : IDataEntities<TransactionsDetailsTransactionDetail> { }

    /// <summary>
    /// EmTransactionsDetail uses InvoiceNo, not ID, as the key field for these lines.
    /// </summary>
    public class TransactionsDetailsTransactionDetail : IDataEntity
    {
        public int ID { get; set; }
        public string InvoiceNo { get; set; }
        public int ProductID { get; set; }
        public int PriceID { get; set; }
        public decimal Units { get; set; }
        public decimal Amount { get; set; }
        public int Ordinal { get; set; }
    }

    /// <summary>
    /// A view: the transaction lines with their product's name.
    /// </summary>
    public class Transactions : IDataEntities<TransactionsTransaction> { }

    /// <summary>
    /// Inherits every line column and adds only ProductName, so any line property added above must
    /// also be returned by the view.
    /// </summary>
    public class TransactionsTransaction : TransactionsDetailsTransactionDetail
    {
        public string ProductName { get; set; }
    }

    public class VendPoints : IDataEntities<VendPointsVendPoint> { }

    public class VendPointsVendPoint : IDataEntity
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int LocationID { get; set; }
    }

    public class VerifyUserResponses : IDataEntities<VerifyUserResponsesVerifyUserResponse> { }

    public class VerifyUserResponsesVerifyUserResponse : IDataEntity
    {
        public int ID { get; set; }
        public int PersonID { get; set; }
        public string Response { get; set; }
        public DateTime ResponseDateTime { get; set; }
    }

    public class LogEntries : IDataEntities<LogEntriesLogEntry> { }

    /// <summary>
    /// Level is a free string rather than an enum, so nothing here limits its values.
    /// </summary>
    public class LogEntriesLogEntry : IDataEntity
    {
        public int ID { get; set; }
        public DateTime LogDateTime { get; set; }
        public string Level { get; set; }
        public string Message { get; set; }
    }
}
