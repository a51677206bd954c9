-- ERP stand-in (Dynamics NAV's tables; not part of the library): the tables and rows that SELVARO's procedures
-- read from the ERP and write back to it, with no logic of the ERP's own. Loaded by stubs/sqlserver.sh after db/.

-- Counts: the ERP's physical inventory journal, which receives the lines of a count closed in SELVARO
-- (SELVARO_P_S_ZakljuciPopis_NAV): one row per count line, under the count's popID.
CREATE TABLE dbo."NAV_PhysInventoryJournalLine" (
    "popID" int NOT NULL,
    "Line_No_" int NOT NULL,
    "Journal_Batch_Name" varchar(100),
    "Location_Code" varchar(100),
    "Item_No_" varchar(20),
    "Description" varchar(100),
    "Bin_Code" varchar(20),
    "Qty__Phys__Inventory_" numeric(18,3) NOT NULL,
    "Unit_of_Measure_Code" varchar(10),
    "Posting_Date" dbo.datetime NOT NULL,
    PRIMARY KEY ("popID", "Line_No_")
);

-- ERP import and sync: the ERP's master data (items, their units and cross references/barcodes,
-- vendors, countries, manufacturers, customers, languages), its sales orders and purchase receipts with lines,
-- and the count lines it hands to SELVARO, under the ERP's field names as the procedures of db/80_erp.sql read them.
CREATE TABLE dbo."NAV_Item" ("No_" varchar(20) PRIMARY KEY, "Description" varchar(100), "Base_Unit_of_Measure" varchar(10),
    "Vendor_No_" varchar(20), "Shelf_No_" varchar(20), "Shelf_No_2" varchar(20), "Net_Weight" numeric(18,3),
    "Units_per_Parcel" numeric(18,6), "Manufacturer_Code" varchar(20), "Country_Region_of_Origin_Code" varchar(10));
CREATE TABLE dbo."NAV_Item_Unit_of_Measure" ("Item_No_" varchar(20), "Code" varchar(10), "Qty_per_Unit_of_Measure" numeric(18,6),
    PRIMARY KEY ("Item_No_", "Code"));
CREATE TABLE dbo."NAV_Item_Cross_Reference" ("Item_No_" varchar(20), "Unit_of_Measure" varchar(10), "Cross_Reference_No_" varchar(50),
    PRIMARY KEY ("Item_No_", "Unit_of_Measure", "Cross_Reference_No_"));
CREATE TABLE dbo."NAV_Vendor" ("No_" varchar(20) PRIMARY KEY, "Name" varchar(100), "Country_Region_Code" varchar(10));
CREATE TABLE dbo."NAV_Country_Region" ("Code" varchar(10) PRIMARY KEY, "Name" varchar(100));
CREATE TABLE dbo."NAV_Manufacturer" ("Code" varchar(20) PRIMARY KEY, "Description" varchar(100));
CREATE TABLE dbo."NAV_Language" ("Code" varchar(10) PRIMARY KEY, "Name" varchar(100));
CREATE TABLE dbo."NAV_Customer" ("No_" varchar(20) PRIMARY KEY, "Name" varchar(100), "Language_Code" varchar(10));
INSERT INTO dbo."NAV_Country_Region" VALUES ('DE', 'Nemačka'), ('RS', 'Srbija');
INSERT INTO dbo."NAV_Language" VALUES ('SRP', 'Srpski'), ('DEU', 'Nemački');
INSERT INTO dbo."NAV_Manufacturer" VALUES ('BOSCH', 'Robert Bosch GmbH'), ('MAKITA', 'Makita Corp.');
INSERT INTO dbo."NAV_Vendor" VALUES ('V-100', 'Alati d.o.o.', 'RS'), ('V-200', 'Werkzeug GmbH', 'DE');
INSERT INTO dbo."NAV_Customer" VALUES ('K-1', 'Prodavnica Centar', 'SRP'), ('K-2', 'Baumarkt Nord', 'DEU');
INSERT INTO dbo."NAV_Item" VALUES
    ('ERP-1', 'Bušilica 500W', 'KOM', 'V-200', 'A-01-01', 'A-01-02', 1.800, 4, 'BOSCH', 'DE'),
    ('ERP-2', 'Burgije set', 'KOM', 'V-100', 'B-02-01', NULL, 0.350, 10, 'MAKITA', 'RS'),
    ('ERP-3', 'Brusilica ugaona', 'KOM', 'V-100', 'C-03-01', NULL, 2.100, 2, 'MAKITA', NULL);
INSERT INTO dbo."NAV_Item_Unit_of_Measure" VALUES ('ERP-1', 'KOM', 1), ('ERP-1', 'KUT', 4), ('ERP-2', 'KOM', 1), ('ERP-3', 'KOM', 1), ('ERP-3', 'PAK', 6);
INSERT INTO dbo."NAV_Item_Cross_Reference" VALUES ('ERP-1', 'KOM', '8600000000011'), ('ERP-1', 'KUT', '8600000000028'),
    ('ERP-2', 'KOM', '8600000000035'), ('ERP-3', 'KOM', '8600000000042');
-- sales orders with lines
CREATE TABLE dbo."NAV_Sales_Header" ("No_" varchar(20) PRIMARY KEY, "Sell_to_Name" varchar(100), "Sell_to_Customer_No_" varchar(20),
    "Ship_to_Name" varchar(100), "Ship_to_Name_2" varchar(100), "Ship_to_Address" varchar(100), "Ship_to_Address_2" varchar(100),
    "Ship_to_City" varchar(100), "Ship_to_Post_Code" varchar(20), "Posting_Date" dbo.datetime, "Customer_Posting_Group" varchar(20),
    "T_Delivery_Period" dbo.datetime, "Language_Code" varchar(10));
CREATE TABLE dbo."NAV_Sales_Line" ("Document_No_" varchar(20), "Line_No_" int, "No_" varchar(20), "Qty_to_Ship" numeric(18,3),
    "Unit_of_Measure_Code" varchar(10), PRIMARY KEY ("Document_No_", "Line_No_"));
INSERT INTO dbo."NAV_Sales_Header" VALUES
    ('SO-ERP-1', 'Prodavnica Centar', 'K-1', 'Prodavnica Centar', NULL, 'Glavna 1', NULL, 'Beograd', '11000', '2026-12-14', 'DOM', '2026-12-16', 'SRP'),
    ('SO-ERP-2', 'Baumarkt Nord', 'K-2', 'Baumarkt Nord', 'Lager 3', 'Hafenstr. 5', NULL, 'Hamburg', '20457', '2026-12-14', 'INO', '2026-12-18', 'DEU');
INSERT INTO dbo."NAV_Sales_Line" VALUES ('SO-ERP-1', 10000, 'ERP-1', 2, 'KOM'), ('SO-ERP-1', 20000, 'ERP-2', 5, 'KOM'),
    ('SO-ERP-2', 10000, 'ERP-1', 1, 'KUT');
-- purchase receipts with lines
CREATE TABLE dbo."NAV_Purchase_Header" ("No_" varchar(20) PRIMARY KEY, "Buy_from_Vendor_Name" varchar(100), "Buy_from_Vendor_No_" varchar(20),
    "Vendor_Shipment_No_" varchar(35), "Posting_Date" dbo.datetime, "Vendor_Posting_Group" varchar(20));
CREATE TABLE dbo."NAV_Purchase_Line" ("Document_No_" varchar(20), "Line_No_" int, "No_" varchar(20), "Qty_to_Receive" numeric(18,3),
    "Unit_of_Measure_Code" varchar(10), PRIMARY KEY ("Document_No_", "Line_No_"));
INSERT INTO dbo."NAV_Purchase_Header" VALUES ('PR-ERP-1', 'Werkzeug GmbH', 'V-200', 'LS-4711', '2026-12-14', 'INO');
INSERT INTO dbo."NAV_Purchase_Line" VALUES ('PR-ERP-1', 10000, 'ERP-1', 8, 'KOM'), ('PR-ERP-1', 20000, 'ERP-2', 20, 'KOM');
-- count lines the ERP hands to SELVARO
CREATE TABLE dbo."NAV_Phys_Invt_Order_Line" ("Document_No_" varchar(100), "Location_Code" varchar(100), "Line_No_" int, "Item_No_" varchar(20),
    "Shelf_No_" varchar(20), "Qty_Expected" numeric(18,3), PRIMARY KEY ("Document_No_", "Line_No_"));
INSERT INTO dbo."NAV_Phys_Invt_Order_Line" VALUES ('POP-ERP-1', 'MAG1', 10000, 'ERP-1', 'A-01-01', 6), ('POP-ERP-1', 'MAG1', 20000, 'ERP-2', 'B-02-01', 40);

-- Lookups: the ERP's item ledger, whose quantities add up to an item's stock (SELVARO_P_KolicinaNaStanjuByArtno).
CREATE TABLE dbo."NAV_Item_Ledger_Entry" ("Entry_No_" int PRIMARY KEY, "Item_No_" varchar(20), "Quantity" numeric(18,3));
