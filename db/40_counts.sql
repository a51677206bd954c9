-- Stock counts: a closed count handed to the ERP, and the change feed of counts, their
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

-- Change feed for PopisChangePoller. Each GetChanged_* returns the ids (or count and station pairs) whose
-- rowversion is above vthreshold, then the row count that the getMaxV below gives as its baseline; for the
-- counts it is the number of counts below Zatvoren (what AktivniPopisi lists), so a count closed or deleted
-- elsewhere shows as a smaller number. The stations' feed is SELVARO_P_S_GetChanged_Stanice (db/10_sessions.sql).
CREATE PROCEDURE dbo."SELVARO_P_S_GetChanged_Popisi"("vthreshold" bytea, INOUT ids refcursor DEFAULT NULL, INOUT cnt refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN ids FOR SELECT p."popID" FROM dbo."Popisi" p WHERE p."version" > "vthreshold" ORDER BY p."popID";
    OPEN cnt FOR SELECT count(*)::int AS "linecount" FROM dbo."Popisi" p WHERE p."stID" < 4;
END $$;

CREATE PROCEDURE dbo."SELVARO_P_S_GetChanged_PopisiLinijeZadaci"("vthreshold" bytea, INOUT ids refcursor DEFAULT NULL, INOUT cnt refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN ids FOR SELECT z."popaID" FROM dbo."PopisiLinijeZadaci" z WHERE z."version" > "vthreshold" ORDER BY z."popaID";
    OPEN cnt FOR SELECT count(*)::int AS "linecount" FROM dbo."PopisiLinijeZadaci";
END $$;

CREATE PROCEDURE dbo."SELVARO_P_S_GetChanged_PopisiStanice"("vthreshold" bytea, INOUT ids refcursor DEFAULT NULL, INOUT cnt refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN ids FOR SELECT ps."popID", ps."stnID" FROM dbo."PopisiStanice" ps WHERE ps."version" > "vthreshold" ORDER BY ps."popID", ps."stnID";
    OPEN cnt FOR SELECT count(*)::int AS "linecount" FROM dbo."PopisiStanice";
END $$;

-- The baselines of the polled feeds: highest rowversion (zero for an empty table) and row count as above; a
-- feed not polled leaves its outputs NULL.
CREATE PROCEDURE dbo."SELVARO_P_S_PopPopsPoplStn_getMaxV"("pollPopisi" boolean, "pollPopisiStanice" boolean, "pollLinijePopisa" boolean,
    "pollStanice" boolean, INOUT "vPopisi" dbo.rowversion DEFAULT NULL, INOUT "vPopisiStanice" dbo.rowversion DEFAULT NULL,
    INOUT "vLinijePopisa" dbo.rowversion DEFAULT NULL, INOUT "vStanice" dbo.rowversion DEFAULT NULL, INOUT "lcPopisi" int DEFAULT NULL,
    INOUT "lcPopisiStanice" int DEFAULT NULL, INOUT "lcLinijePopisa" int DEFAULT NULL, INOUT "lcStanice" int DEFAULT NULL) LANGUAGE plpgsql AS $$
DECLARE nula bytea := '\x0000000000000000';
BEGIN
    IF "pollPopisi" THEN
        SELECT coalesce(max(p."version"), nula), (count(*) FILTER (WHERE p."stID" < 4))::int INTO "vPopisi", "lcPopisi" FROM dbo."Popisi" p;
    END IF;
    IF "pollPopisiStanice" THEN
        SELECT coalesce(max(ps."version"), nula), count(*)::int INTO "vPopisiStanice", "lcPopisiStanice" FROM dbo."PopisiStanice" ps;
    END IF;
    IF "pollLinijePopisa" THEN
        SELECT coalesce(max(z."version"), nula), count(*)::int INTO "vLinijePopisa", "lcLinijePopisa" FROM dbo."PopisiLinijeZadaci" z;
    END IF;
    IF "pollStanice" THEN
        SELECT coalesce(max(s."version"), nula), count(*)::int INTO "vStanice", "lcStanice" FROM dbo."Stanice" s;
    END IF;
END $$;
