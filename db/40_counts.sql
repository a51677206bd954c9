-- Stock counts (jobs 15 and 16): a closed count handed to the ERP, and the change feed of counts, their
-- lines and their stations for PopisChangePoller.

-- A count below Zatvoren (4) is handed to the ERP: its lines go into the ERP's physical inventory journal
-- (stubs/erp.sql), the count gets its end time; its status is set by the caller (AktivniPopisi.zakljuciPopis).
-- An unknown count, or one already closed, is refused, so no count reaches the ERP twice.
CREATE PROCEDURE dbo."SELVARO_P_S_ZakljuciPopis_NAV"("popID" int, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
DECLARE st smallint;
BEGIN
    SELECT p."stID" INTO st FROM dbo."Popisi" p WHERE p."popID" = "SELVARO_P_S_ZakljuciPopis_NAV"."popID" FOR UPDATE;
    IF st IS NULL THEN
        RAISE EXCEPTION 'Popis (%) ne postoji.', "popID";
    ELSIF st >= 4 THEN
        RAISE EXCEPTION 'Popis (%) je već zaključen.', "popID";
    END IF;
    INSERT INTO dbo."NAV_PhysInventoryJournalLine" ("popID", "Line_No_", "Journal_Batch_Name", "Location_Code", "Item_No_",
        "Description", "Bin_Code", "Qty__Phys__Inventory_", "Unit_of_Measure_Code", "Posting_Date")
    SELECT p."popID", z."popaID", p."naziv", p."lokacija", a."artikal", a."opis", z."adrpolice", z."kolicina", jm."sifraJM", LOCALTIMESTAMP
    FROM dbo."Popisi" p
    JOIN dbo."PopisiLinijeZadaci" z ON z."popID" = p."popID"
    JOIN dbo."Artikli" a ON a."artID" = z."artID"
    LEFT JOIN dbo."JediniceMere" jm ON jm."jmID" = a."bjmID"
    WHERE p."popID" = "SELVARO_P_S_ZakljuciPopis_NAV"."popID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
    UPDATE dbo."Popisi" p SET "tzavrseno" = LOCALTIMESTAMP WHERE p."popID" = "SELVARO_P_S_ZakljuciPopis_NAV"."popID";
END $$;
