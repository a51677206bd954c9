-- ERP stand-in (Dynamics NAV's tables; not part of the library): the tables and rows that SELVARO's procedures
-- read from the ERP and write back to it, with no logic of the ERP's own. Loaded by stubs/sqlserver.sh after db/.

-- Issue 10 (counts): the ERP's physical inventory journal, which receives the lines of a count closed in SELVARO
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
