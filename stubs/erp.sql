-- ERP stand-in (Dynamics NAV's tables; not part of the library): the tables and rows that SELVARO's procedures
-- read from the ERP and write back to it, with no logic of the ERP's own. Loaded by stubs/sqlserver.sh after db/.

-- Issue 16 (lookups): the ERP's item ledger, whose quantities add up to an item's stock (SELVARO_P_KolicinaNaStanjuByArtno).
CREATE TABLE dbo."NAV_Item_Ledger_Entry" ("Entry_No_" int PRIMARY KEY, "Item_No_" varchar(20), "Quantity" numeric(18,3));
