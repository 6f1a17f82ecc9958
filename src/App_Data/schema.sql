-- The site's database: one table or view per entity in FenviTec.Publisher.Data.Entities, named
-- after the parent type, with one column per property of its row type. The start and test
-- commands make App_Data/publisher.db from this file.

CREATE TABLE People (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Title TEXT, Name TEXT, Surname TEXT, Organisation TEXT, Email TEXT,
    Username TEXT UNIQUE, MobileNo TEXT, DateOfBirthDateTime DATETIME,
    Password TEXT, Seed TEXT, Pin TEXT,
    ReceiveEmail BOOLEAN NOT NULL DEFAULT 0, RememberMe BOOLEAN NOT NULL DEFAULT 0,
    UserChangedDetails BOOLEAN NOT NULL DEFAULT 0, Active BOOLEAN NOT NULL DEFAULT 0,
    ActiveChangeDateTime DATETIME, AcceptedTermsAndConditions BOOLEAN NOT NULL DEFAULT 0,
    AcceptedPrivacyPolicy BOOLEAN NOT NULL DEFAULT 0, DirectDebitSetup BOOLEAN NOT NULL DEFAULT 0,
    SessionGUID TEXT, Roles TEXT NOT NULL, RegisteredWebsite TEXT, DefaultURL TEXT,
    NoTimesLoggedIn INTEGER NOT NULL DEFAULT 0, LastLoginDateTime DATETIME, RegisteredDateTime DATETIME,
    Address1 TEXT, Address2 TEXT, Address3 TEXT, City TEXT, Region TEXT, PostalCode TEXT, TelNo TEXT,
    BankName TEXT, BankAddress1 TEXT, BankAddress2 TEXT, BankAddress3 TEXT, BankCity TEXT,
    BankRegion TEXT, BankPostalCode TEXT, BankSortCode TEXT, BankAccountNo TEXT
);

CREATE TABLE UserMessages (ID INTEGER PRIMARY KEY AUTOINCREMENT, MessageKey TEXT UNIQUE, Message TEXT);

CREATE TABLE FormValues (ID INTEGER PRIMARY KEY AUTOINCREMENT, FormKey TEXT NOT NULL, Text TEXT, Value TEXT, Ordinal INTEGER NOT NULL DEFAULT 0);

CREATE TABLE Organisations (ID INTEGER PRIMARY KEY AUTOINCREMENT, OrganisationName TEXT);
CREATE TABLE Locations (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT);
CREATE TABLE Countries (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT);
CREATE TABLE Manufacturers (ID INTEGER PRIMARY KEY AUTOINCREMENT, ManufacturerName TEXT);
CREATE TABLE Suppliers (ID INTEGER PRIMARY KEY AUTOINCREMENT, SupplierName TEXT);
CREATE TABLE ProductCats (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT);
CREATE TABLE ProductSubCats (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT);

CREATE TABLE Products (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ProductCode TEXT, ProductName TEXT, ProductDescription TEXT, ModelNo TEXT, SerialNo TEXT, PatAutoTest TEXT,
    LocationID INTEGER NOT NULL DEFAULT 0, ProductCatID INTEGER NOT NULL DEFAULT 0, ProductSubCatID INTEGER NOT NULL DEFAULT 0,
    ManufacturerID INTEGER NOT NULL DEFAULT 0, SupplierID INTEGER NOT NULL DEFAULT 0, CountryOfOriginID INTEGER NOT NULL DEFAULT 0,
    CaseWeight DECIMAL NOT NULL DEFAULT 0, CostPrice DECIMAL NOT NULL DEFAULT 0,
    Purchased DATETIME, Disposed DATETIME, ProductNotes TEXT
);

CREATE TABLE Prices (ID INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT, Name TEXT);

CREATE TABLE PriceHistories (
    ID INTEGER PRIMARY KEY AUTOINCREMENT, ProductID INTEGER NOT NULL DEFAULT 0, PriceID INTEGER NOT NULL DEFAULT 0,
    Name TEXT, Amount DECIMAL NOT NULL DEFAULT 0, MerchantCode TEXT, Ordinal INTEGER NOT NULL DEFAULT 0
);

CREATE VIEW PriceHistoriesPriceCode AS
SELECT h.*, p.Code, pr.ProductName, pr.ModelNo, pr.LocationID, pr.ProductCatID, pr.ProductSubCatID, pr.SupplierID, pr.ManufacturerID
FROM PriceHistories h LEFT JOIN Prices p ON p.ID = h.PriceID LEFT JOIN Products pr ON pr.ID = h.ProductID;

CREATE VIEW ProductsPrices AS
SELECT pr.ID, pr.ProductCode, pr.ProductName, pr.ProductDescription, pr.ModelNo, pr.LocationID, pr.ProductCatID,
    pr.ProductSubCatID, pr.SupplierID, pr.ManufacturerID,
    (SELECT p.Code FROM PriceHistories h JOIN Prices p ON p.ID = h.PriceID WHERE h.ProductID = pr.ID ORDER BY h.Ordinal LIMIT 1) AS Code,
    (SELECT h.Amount FROM PriceHistories h WHERE h.ProductID = pr.ID ORDER BY h.Ordinal LIMIT 1) AS Amount
FROM Products pr;

CREATE TABLE TransactionHeaders (
    ID INTEGER PRIMARY KEY AUTOINCREMENT, InvoiceNo TEXT, TransactionDateTime DATETIME,
    OrgID INTEGER NOT NULL DEFAULT 0, PersonID INTEGER NOT NULL DEFAULT 0, DelOrgID INTEGER NOT NULL DEFAULT 0,
    DelPersonID INTEGER NOT NULL DEFAULT 0, Title TEXT, Name TEXT, Surname TEXT, LocationID INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE TransactionsDetails (
    ID INTEGER PRIMARY KEY AUTOINCREMENT, InvoiceNo TEXT, ProductID INTEGER NOT NULL DEFAULT 0,
    PriceID INTEGER NOT NULL DEFAULT 0, Units DECIMAL NOT NULL DEFAULT 0, Amount DECIMAL NOT NULL DEFAULT 0,
    Ordinal INTEGER NOT NULL DEFAULT 0
);

CREATE VIEW Transactions AS
SELECT t.*, pr.ProductName FROM TransactionsDetails t LEFT JOIN Products pr ON pr.ID = t.ProductID;

CREATE TABLE VendPoints (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, LocationID INTEGER NOT NULL DEFAULT 0);
CREATE TABLE VerifyUserResponses (ID INTEGER PRIMARY KEY AUTOINCREMENT, PersonID INTEGER NOT NULL DEFAULT 0, Response TEXT, ResponseDateTime DATETIME);
CREATE TABLE LogEntries (ID INTEGER PRIMARY KEY AUTOINCREMENT, LogDateTime DATETIME, Level TEXT, Message TEXT);

-- The form values of the dropdowns, in ID order.
INSERT INTO FormValues (FormKey, Text, Value, Ordinal) VALUES
    ('Title', 'Mr', 'Mr', 1), ('Title', 'Mrs', 'Mrs', 2), ('Title', 'Miss', 'Miss', 3), ('Title', 'Ms', 'Ms', 4), ('Title', 'Dr', 'Dr', 5);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 31)
INSERT INTO FormValues (FormKey, Text, Value, Ordinal) SELECT 'DateDay', printf('%02d', i), printf('%02d', i), i FROM n;
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 12)
INSERT INTO FormValues (FormKey, Text, Value, Ordinal)
    SELECT 'DateMonth', substr('JanFebMarAprMayJunJulAugSepOctNovDec', i * 3 - 2, 3), printf('%02d', i), i FROM n;

-- The lists that no page edits.
INSERT INTO Locations (Name) VALUES ('Head office'), ('Warehouse');
INSERT INTO Countries (Name) VALUES ('United Kingdom'), ('Germany'), ('China');
INSERT INTO Organisations (OrganisationName) VALUES ('Publisher Ltd');

-- The administrator: user name admin, password changeme (SHA1 of Seed followed by the password).
INSERT INTO People (Title, Name, Surname, Email, Username, Password, Seed, Active, Roles, RegisteredWebsite, RegisteredDateTime, NoTimesLoggedIn)
VALUES ('Mr', 'Site', 'Administrator', 'admin@localhost', 'admin', 'CB344083FFA1D8CE8B88EF788D202AD71EDFADFA',
    'Q7ZK2M9XW4RT8VNA', 1, 'Admin', '/', '2026-01-01 00:00:00', 1);
