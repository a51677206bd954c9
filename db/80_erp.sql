-- ERP import and sync: master data, orders, receipts and counts that the ERP link brings in from the ERP
-- (Dynamics NAV; its tables: stubs/erp.sql, dbo."NAV_*") and their signals back (vNAV_* views of db/03_views.sql).
-- Signals of orders and receipts: INSERT makes the document (status 0 while the link writes header and lines),
-- START hands it to the warehouse (1 Nov), the warehouse closes it (4), FINISHED marks it taken over by the ERP (5).
-- An unknown number or id and a duplicate are refused with an error.

-- SELVARO's rows for the ERP's codes: found by code, made when missing, renamed when the ERP's name changed.
CREATE FUNCTION dbo.erp_jm(p_sifra varchar) RETURNS smallint LANGUAGE plpgsql AS $$
DECLARE id smallint;
BEGIN
    IF p_sifra IS NULL THEN RETURN NULL; END IF;
    SELECT j."jmID" INTO id FROM dbo."JediniceMere" j WHERE j."sifraJM" = p_sifra ORDER BY j."jmID" LIMIT 1;
    IF id IS NULL THEN INSERT INTO dbo."JediniceMere" ("sifraJM") VALUES (p_sifra) RETURNING "jmID" INTO id; END IF;
    RETURN id;
END $$;

CREATE FUNCTION dbo.erp_drzava(p_kod varchar) RETURNS int LANGUAGE plpgsql AS $$
DECLARE id int;
BEGIN
    IF p_kod IS NULL THEN RETURN NULL; END IF;
    SELECT d."drzavaID" INTO id FROM dbo."Drzave" d WHERE d."kodDrzave" = p_kod ORDER BY d."drzavaID" LIMIT 1;
    IF id IS NULL THEN
        INSERT INTO dbo."Drzave" ("kodDrzave", "nazivDrzave") SELECT p_kod, (SELECT c."Name" FROM dbo."NAV_Country_Region" c WHERE c."Code" = p_kod)
        RETURNING "drzavaID" INTO id;
    END IF;
    RETURN id;
END $$;

CREATE FUNCTION dbo.erp_ppod(p_kod varchar, p_opis varchar) RETURNS int LANGUAGE plpgsql AS $$
DECLARE id int;
BEGIN
    IF p_kod IS NULL THEN RETURN NULL; END IF;
    UPDATE dbo."ProizvodjackiPodaci" p SET "ProizvOpis" = p_opis WHERE p."ProizvKod" = p_kod RETURNING p."ppodID" INTO id;
    IF id IS NULL THEN INSERT INTO dbo."ProizvodjackiPodaci" ("ProizvKod", "ProizvOpis") VALUES (p_kod, p_opis) RETURNING "ppodID" INTO id; END IF;
    RETURN id;
END $$;

CREATE FUNCTION dbo.erp_dob(p_kod varchar, p_naziv varchar, p_drzavaID int) RETURNS int LANGUAGE plpgsql AS $$
DECLARE id int;
BEGIN
    IF p_kod IS NULL THEN RETURN NULL; END IF;
    UPDATE dbo."Dobavljaci" d SET "naziv" = p_naziv, "drzavaID" = p_drzavaID WHERE d."kod" = p_kod RETURNING d."dobavljacID" INTO id;
    IF id IS NULL THEN INSERT INTO dbo."Dobavljaci" ("kod", "naziv", "drzavaID") VALUES (p_kod, p_naziv, p_drzavaID) RETURNING "dobavljacID" INTO id; END IF;
    RETURN id;
END $$;

-- A barcode belongs to one article and unit: an existing one is moved to the article and unit given.
CREATE FUNCTION dbo.erp_barkod(p_barkod varchar, p_artID int, p_jmID smallint) RETURNS int LANGUAGE plpgsql AS $$
DECLARE id int;
BEGIN
    UPDATE dbo."BarKodovi" b SET "artID" = p_artID, "jmID" = p_jmID
    WHERE b."barkod" = p_barkod AND (b."artID", b."jmID") IS DISTINCT FROM (p_artID, p_jmID) RETURNING b."barkodID" INTO id;
    IF id IS NULL THEN SELECT b."barkodID" INTO id FROM dbo."BarKodovi" b WHERE b."barkod" = p_barkod ORDER BY b."barkodID" LIMIT 1; END IF;
    IF id IS NULL THEN INSERT INTO dbo."BarKodovi" ("barkod", "artID", "jmID") VALUES (p_barkod, p_artID, p_jmID) RETURNING "barkodID" INTO id; END IF;
    RETURN id;
END $$;

CREATE FUNCTION dbo.erp_jezik(p_kod varchar) RETURNS smallint LANGUAGE plpgsql AS $$
DECLARE id smallint;
BEGIN
    IF p_kod IS NULL THEN RETURN NULL; END IF;
    IF NOT EXISTS (SELECT 1 FROM dbo."NAV_Language" l WHERE l."Code" = p_kod) THEN RAISE EXCEPTION 'Jezik % ne postoji u ERP-u', p_kod; END IF;
    SELECT k."kodJID" INTO id FROM dbo."KodoviJezika" k WHERE k."kodJezika" = p_kod ORDER BY k."kodJID" LIMIT 1;
    IF id IS NULL THEN INSERT INTO dbo."KodoviJezika" ("kodJezika") VALUES (p_kod) RETURNING "kodJID" INTO id; END IF;
    RETURN id;
END $$;

CREATE FUNCTION dbo.erp_artid(p_no varchar) RETURNS int LANGUAGE plpgsql AS $$
DECLARE id int;
BEGIN
    SELECT a."artID" INTO id FROM dbo."Artikli" a WHERE a."artikal" = p_no ORDER BY a."artID" LIMIT 1;
    IF id IS NULL THEN RAISE EXCEPTION 'Artikal % ne postoji', p_no; END IF;
    RETURN id;
END $$;

-- SELVARO side of the master data (SELVARO_SyncP_*)
CREATE PROCEDURE dbo."SELVARO_SyncP_JediniceMereINSERT"(INOUT "jmID" smallint DEFAULT NULL, "sifraJM" varchar DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    "jmID" := dbo.erp_jm("sifraJM");
END $$;

CREATE PROCEDURE dbo."SELVARO_SyncP_ProizvodjackiPodaciINSERT"(INOUT "ppodID" int DEFAULT NULL, "ProizvKod" varchar DEFAULT NULL, "ProizvOpis" varchar DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    "ppodID" := dbo.erp_ppod("ProizvKod", "ProizvOpis");
END $$;

CREATE PROCEDURE dbo."SELVARO_SyncP_DobavljaciINSERT"(INOUT "dobavljacID" int DEFAULT NULL, "kod" varchar DEFAULT NULL, "naziv" varchar DEFAULT NULL,
    "drzavaID" int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    "dobavljacID" := dbo.erp_dob("kod", "naziv", "drzavaID");
END $$;

CREATE PROCEDURE dbo."SELVARO_SyncP_BarkodoviINSERT"(INOUT "barkodID" int DEFAULT NULL, "barkod" varchar DEFAULT NULL, "artID" int DEFAULT NULL,
    "jmID" smallint DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    "barkodID" := dbo.erp_barkod("barkod", "artID", "jmID");
END $$;

CREATE PROCEDURE dbo."SELVARO_SyncP_ArtikliINSERT"(INOUT "artID" int DEFAULT NULL, "artikal" varchar DEFAULT NULL, "opis" varchar DEFAULT NULL,
    "bjmID" smallint DEFAULT NULL, "faktorp" numeric DEFAULT NULL, "dobavljacID" int DEFAULT NULL, "adrpolice" varchar DEFAULT NULL,
    "adrpolice2" varchar DEFAULT NULL, "ppodID" int DEFAULT NULL, "netoMasa" numeric DEFAULT NULL, "kolPoJd" numeric DEFAULT NULL)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF EXISTS (SELECT 1 FROM dbo."Artikli" a WHERE a."artikal" = "artikal") THEN RAISE EXCEPTION 'Artikal % već postoji', "artikal"; END IF;
    INSERT INTO dbo."Artikli" ("artikal", "opis", "bjmID", "faktorp", "dobavljacID", "adrpolice", "adrpolice2", "ppodID", "netoMasa", "kolPoJd")
    VALUES ("artikal", "opis", "bjmID", "faktorp", "dobavljacID", "adrpolice", "adrpolice2", "ppodID", "netoMasa", "kolPoJd")
    RETURNING dbo."Artikli"."artID" INTO "artID";
END $$;

-- A changed shelf address keeps the old one in ArtikliIstorijaAdresa.
CREATE PROCEDURE dbo."SELVARO_SyncP_ArtikalUPDATE"("artID" int, "artikal" varchar DEFAULT NULL, "opis" varchar DEFAULT NULL,
    "bjmID" smallint DEFAULT NULL, "faktorp" numeric DEFAULT NULL, "dobavljacID" int DEFAULT NULL, "adrpolice" varchar DEFAULT NULL,
    "adrpolice2" varchar DEFAULT NULL, "ppodID" int DEFAULT NULL, "netoMasa" numeric DEFAULT NULL, "kolPoJd" numeric DEFAULT NULL,
    INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    INSERT INTO dbo."ArtikliIstorijaAdresa" ("artID", "adrpolice", "adrpolice2")
    SELECT a."artID", a."adrpolice", a."adrpolice2" FROM dbo."Artikli" a
    WHERE a."artID" = "artID" AND (a."adrpolice", a."adrpolice2") IS DISTINCT FROM ("adrpolice", "adrpolice2");
    UPDATE dbo."Artikli" a SET "artikal" = "artikal", "opis" = "opis", "bjmID" = "bjmID", "faktorp" = "faktorp", "dobavljacID" = "dobavljacID",
        "adrpolice" = "adrpolice", "adrpolice2" = "adrpolice2", "ppodID" = "ppodID", "netoMasa" = "netoMasa", "kolPoJd" = "kolPoJd"
    WHERE a."artID" = "artID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
    IF _rows = 0 THEN RAISE EXCEPTION 'Artikal % ne postoji', "artID"; END IF;
END $$;

-- The ERP's data of an item with SELVARO's ids for them (NULL where SELVARO has none yet); the barcode is
-- the item's cross reference in its base unit, else its first one.
CREATE PROCEDURE dbo."SELVARO_SyncP_Get_Artikal_NewData"("artNo" varchar, INOUT "artID" int DEFAULT NULL, INOUT "opis" varchar DEFAULT NULL,
    INOUT "bjmID" smallint DEFAULT NULL, INOUT "faktorp" numeric DEFAULT NULL, INOUT "dobavljacID" int DEFAULT NULL,
    INOUT "adrpolice" varchar DEFAULT NULL, INOUT "adrpolice2" varchar DEFAULT NULL, INOUT "ppodID" int DEFAULT NULL,
    INOUT "barkodID" int DEFAULT NULL, INOUT "barkodJMID" smallint DEFAULT NULL, INOUT "netoMasa" numeric DEFAULT NULL,
    INOUT "kolPoJd" numeric DEFAULT NULL, INOUT "drzavaID" int DEFAULT NULL, INOUT "navBaseUOM" varchar DEFAULT NULL,
    INOUT "navBarCodeUOM" varchar DEFAULT NULL, INOUT "navCrossReference" varchar DEFAULT NULL, INOUT "navVendorNo" varchar DEFAULT NULL,
    INOUT "navVendorName" varchar DEFAULT NULL, INOUT "navCountryCode" varchar DEFAULT NULL, INOUT "navCountryName" varchar DEFAULT NULL,
    INOUT "navManufCode" varchar DEFAULT NULL, INOUT "navManufDescr" varchar DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    SELECT i."Description", i."Base_Unit_of_Measure", i."Shelf_No_", i."Shelf_No_2", i."Net_Weight", i."Units_per_Parcel",
        i."Vendor_No_", v."Name", coalesce(i."Country_Region_of_Origin_Code", v."Country_Region_Code"), i."Manufacturer_Code", m."Description"
    INTO "opis", "navBaseUOM", "adrpolice", "adrpolice2", "netoMasa", "kolPoJd", "navVendorNo", "navVendorName", "navCountryCode",
        "navManufCode", "navManufDescr"
    FROM dbo."NAV_Item" i LEFT JOIN dbo."NAV_Vendor" v ON v."No_" = i."Vendor_No_" LEFT JOIN dbo."NAV_Manufacturer" m ON m."Code" = i."Manufacturer_Code"
    WHERE i."No_" = "artNo";
    IF NOT FOUND THEN RAISE EXCEPTION 'Artikal % ne postoji u ERP-u', "artNo"; END IF;
    SELECT x."Cross_Reference_No_", x."Unit_of_Measure" INTO "navCrossReference", "navBarCodeUOM" FROM dbo."NAV_Item_Cross_Reference" x
    WHERE x."Item_No_" = "artNo" ORDER BY x."Unit_of_Measure" IS DISTINCT FROM "navBaseUOM", x."Unit_of_Measure", x."Cross_Reference_No_" LIMIT 1;
    SELECT coalesce((SELECT u."Qty_per_Unit_of_Measure" FROM dbo."NAV_Item_Unit_of_Measure" u
                     WHERE u."Item_No_" = "artNo" AND u."Code" = coalesce("navBarCodeUOM", "navBaseUOM")), 1) INTO "faktorp";
    SELECT c."Name" INTO "navCountryName" FROM dbo."NAV_Country_Region" c WHERE c."Code" = "navCountryCode";
    SELECT a."artID" INTO "artID" FROM dbo."Artikli" a WHERE a."artikal" = "artNo" ORDER BY a."artID" LIMIT 1;
    SELECT j."jmID" INTO "bjmID" FROM dbo."JediniceMere" j WHERE j."sifraJM" = "navBaseUOM" ORDER BY j."jmID" LIMIT 1;
    SELECT j."jmID" INTO "barkodJMID" FROM dbo."JediniceMere" j WHERE j."sifraJM" = "navBarCodeUOM" ORDER BY j."jmID" LIMIT 1;
    SELECT b."barkodID" INTO "barkodID" FROM dbo."BarKodovi" b WHERE b."barkod" = "navCrossReference" ORDER BY b."barkodID" LIMIT 1;
    SELECT d."dobavljacID" INTO "dobavljacID" FROM dbo."Dobavljaci" d WHERE d."kod" = "navVendorNo" ORDER BY d."dobavljacID" LIMIT 1;
    SELECT p."ppodID" INTO "ppodID" FROM dbo."ProizvodjackiPodaci" p WHERE p."ProizvKod" = "navManufCode" ORDER BY p."ppodID" LIMIT 1;
    SELECT d."drzavaID" INTO "drzavaID" FROM dbo."Drzave" d WHERE d."kodDrzave" = "navCountryCode" ORDER BY d."drzavaID" LIMIT 1;
END $$;

-- One item from the ERP into SELVARO with its unit, vendor, country, manufacturer and all its barcodes.
-- p_nacin: 'I' only a new article (a known one is refused), 'U' only a known one, NULL either.
CREATE FUNCTION dbo.erp_sync_artikal(p_no varchar, p_nacin char DEFAULT NULL) RETURNS int LANGUAGE plpgsql AS $$
DECLARE art int; opis varchar; bjm smallint; fakt numeric; dob int; adr varchar; adr2 varchar; ppod int; bk int; bkjm smallint;
    masa numeric; kol numeric; drz int; baseuom varchar; bkuom varchar; xref varchar; vno varchar; vname varchar; ccode varchar;
    cname varchar; mcode varchar; mdescr varchar; x record; n int;
BEGIN
    CALL dbo."SELVARO_SyncP_Get_Artikal_NewData"(p_no, art, opis, bjm, fakt, dob, adr, adr2, ppod, bk, bkjm, masa, kol, drz, baseuom, bkuom,
        xref, vno, vname, ccode, cname, mcode, mdescr);
    IF p_nacin = 'U' AND art IS NULL THEN RAISE EXCEPTION 'Artikal % ne postoji', p_no; END IF;
    IF p_nacin = 'I' AND art IS NOT NULL THEN RAISE EXCEPTION 'Artikal % već postoji', p_no; END IF;
    bjm := dbo.erp_jm(baseuom);
    drz := dbo.erp_drzava(ccode);
    dob := dbo.erp_dob(vno, vname, drz);
    ppod := dbo.erp_ppod(mcode, mdescr);
    IF art IS NULL THEN
        CALL dbo."SELVARO_SyncP_ArtikliINSERT"(art, p_no, opis, bjm, fakt, dob, adr, adr2, ppod, masa, kol);
    ELSE
        CALL dbo."SELVARO_SyncP_ArtikalUPDATE"(art, p_no, opis, bjm, fakt, dob, adr, adr2, ppod, masa, kol, n);
    END IF;
    FOR x IN SELECT r."Cross_Reference_No_", r."Unit_of_Measure" FROM dbo."NAV_Item_Cross_Reference" r WHERE r."Item_No_" = p_no LOOP
        PERFORM dbo.erp_barkod(x."Cross_Reference_No_", art, dbo.erp_jm(x."Unit_of_Measure"));
    END LOOP;
    INSERT INTO dbo."Items_Integration" ("No_") VALUES (p_no) ON CONFLICT DO NOTHING;
    RETURN art;
END $$;

-- Every cross reference of the ERP whose item SELVARO has, as a barcode of that article and unit.
CREATE PROCEDURE dbo."SELVARO_SyncP_BarKodovi"(INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    SELECT count(dbo.erp_barkod(x."Cross_Reference_No_", a."artID", dbo.erp_jm(x."Unit_of_Measure")))::int INTO _rows
    FROM dbo."NAV_Item_Cross_Reference" x JOIN dbo."Artikli" a ON a."artikal" = x."Item_No_";
END $$;

-- The barcodes of an article (the import maps no result; its count is the call's return).
CREATE PROCEDURE dbo."SELVARO_SyncP_FindBarcodesByArtID"("artID" int, INOUT rs refcursor DEFAULT NULL, INOUT _rows int DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    SELECT count(*)::int INTO _rows FROM dbo."BarKodovi" b WHERE b."artID" = "SELVARO_SyncP_FindBarcodesByArtID"."artID";
    OPEN rs FOR SELECT b."barkodID", b."barkod", b."artID", b."jmID" FROM dbo."BarKodovi" b
        WHERE b."artID" = "SELVARO_SyncP_FindBarcodesByArtID"."artID" ORDER BY b."barkodID";
END $$;

CREATE PROCEDURE dbo."SELVARO_SyncP_Jezici"("kodJezika" varchar, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
DECLARE n int;
BEGIN
    SELECT count(*)::int INTO n FROM dbo."KodoviJezika";
    PERFORM dbo.erp_jezik("kodJezika");
    SELECT count(*)::int - n INTO _rows FROM dbo."KodoviJezika";
END $$;

-- A customer of the ERP with its language; one with lockUpdates keeps SELVARO's data.
CREATE PROCEDURE dbo."SELVARO_SyncP_Kupci"("brojKupca" varchar, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE c record;
BEGIN
    SELECT * INTO c FROM dbo."NAV_Customer" n WHERE n."No_" = "brojKupca";
    IF NOT FOUND THEN RAISE EXCEPTION 'Kupac % ne postoji u ERP-u', "brojKupca"; END IF;
    UPDATE dbo."Kupci" k SET "imeKupca" = c."Name", "kodJID" = dbo.erp_jezik(c."Language_Code")
    WHERE k."brojKupca" = "brojKupca" AND NOT k."lockUpdates";
    GET DIAGNOSTICS _rows = ROW_COUNT;
    IF NOT EXISTS (SELECT 1 FROM dbo."Kupci" k WHERE k."brojKupca" = "brojKupca") THEN
        INSERT INTO dbo."Kupci" ("brojKupca", "imeKupca", "kodJID", "lockUpdates") VALUES (c."No_", c."Name", dbo.erp_jezik(c."Language_Code"), false);
        _rows := 1;
    END IF;
END $$;

-- Master data signalled by the ERP (pNAV_mp_*): the key only, the rest read from the ERP's tables.
CREATE PROCEDURE dbo."pNAV_mp_ARTIKAL_INSERT"("no" varchar, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    PERFORM dbo.erp_sync_artikal("no", 'I');
    _rows := 1;
END $$;

CREATE PROCEDURE dbo."pNAV_mp_ARTIKAL_UPDATE"("no" varchar, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    PERFORM dbo.erp_sync_artikal("no", 'U');
    _rows := 1;
END $$;

CREATE PROCEDURE dbo."pNAV_mp_CrossReference_INSERT"("Item_No" varchar, "Unit_of_Measure" varchar, "Cross_Reference_No_" varchar,
    INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    PERFORM dbo.erp_barkod("Cross_Reference_No_", dbo.erp_artid("Item_No"), dbo.erp_jm("Unit_of_Measure"));
    _rows := 1;
END $$;

-- The old number's barcode of the article gets the new number and unit; without one the new barcode is added.
CREATE PROCEDURE dbo."pNAV_mp_CrossReference_UPDATE"("Item_No" varchar, "Unit_of_Measure" varchar, "OLD_Cross_Reference_No_" varchar,
    "Cross_Reference_No_" varchar, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
DECLARE art int := dbo.erp_artid("Item_No");
BEGIN
    UPDATE dbo."BarKodovi" b SET "barkod" = "pNAV_mp_CrossReference_UPDATE"."Cross_Reference_No_", "jmID" = dbo.erp_jm("Unit_of_Measure")
    WHERE b."artID" = art AND b."barkod" = "OLD_Cross_Reference_No_";
    GET DIAGNOSTICS _rows = ROW_COUNT;
    IF _rows = 0 THEN
        PERFORM dbo.erp_barkod("Cross_Reference_No_", art, dbo.erp_jm("Unit_of_Measure"));
        _rows := 1;
    END IF;
END $$;

CREATE PROCEDURE dbo."pNAV_mp_ManufacturerDescription_INSERT"("Code" varchar, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    PERFORM dbo.erp_ppod(m."Code", m."Description") FROM dbo."NAV_Manufacturer" m WHERE m."Code" = "pNAV_mp_ManufacturerDescription_INSERT"."Code";
    IF NOT FOUND THEN RAISE EXCEPTION 'Proizvođač % ne postoji u ERP-u', "Code"; END IF;
    _rows := 1;
END $$;

CREATE PROCEDURE dbo."pNAV_mp_ManufacturerDescription_UPDATE"("Code" varchar, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE dbo."ProizvodjackiPodaci" p SET "ProizvOpis" = m."Description" FROM dbo."NAV_Manufacturer" m
    WHERE m."Code" = "pNAV_mp_ManufacturerDescription_UPDATE"."Code" AND p."ProizvKod" = m."Code";
    GET DIAGNOSTICS _rows = ROW_COUNT;
    IF _rows = 0 THEN RAISE EXCEPTION 'Proizvođač % ne postoji', "Code"; END IF;
END $$;

-- A unit of an item: the unit made, and a known article synced anew (its base unit and factor).
CREATE PROCEDURE dbo."pNAV_mp_UnitOfMeasure_UPDATE"("Item_No" varchar, "Code" varchar, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM dbo."NAV_Item_Unit_of_Measure" u WHERE u."Item_No_" = "Item_No" AND u."Code" = "pNAV_mp_UnitOfMeasure_UPDATE"."Code") THEN
        RAISE EXCEPTION 'Jedinica mere % artikla % ne postoji u ERP-u', "Code", "Item_No";
    END IF;
    PERFORM dbo.erp_jm("Code");
    _rows := 0;
    IF EXISTS (SELECT 1 FROM dbo."Artikli" a WHERE a."artikal" = "Item_No") THEN
        PERFORM dbo.erp_sync_artikal("Item_No", 'U');
        _rows := 1;
    END IF;
END $$;

CREATE PROCEDURE dbo."pNAV_mp_Vendor_INSERT"("No" varchar, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    PERFORM dbo.erp_dob(v."No_", v."Name", dbo.erp_drzava(v."Country_Region_Code")) FROM dbo."NAV_Vendor" v WHERE v."No_" = "No";
    IF NOT FOUND THEN RAISE EXCEPTION 'Dobavljač % ne postoji u ERP-u', "No"; END IF;
    _rows := 1;
END $$;

CREATE PROCEDURE dbo."pNAV_mp_Vendor_UPDATE"("No" varchar, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM dbo."Dobavljaci" d WHERE d."kod" = "No") THEN RAISE EXCEPTION 'Dobavljač % ne postoji', "No"; END IF;
    CALL dbo."pNAV_mp_Vendor_INSERT"("No", _rows);
END $$;

-- Items signalled by the ERP (MaticniPodaciSignalling), processed one by one: each row gets its time, result and message.
CREATE PROCEDURE dbo."MaticniPodaciSignal_INSERT"("no" varchar, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO dbo."MaticniPodaciSignalling" ("no", "tsignalled", "processedOK") VALUES ("no", LOCALTIMESTAMP, false);
    INSERT INTO dbo."Items_Integration" ("No_") VALUES ("no") ON CONFLICT DO NOTHING;
    _rows := 1;
END $$;

CREATE PROCEDURE dbo."SELVARO_UTIL_MANUAL_ART_SYNC"(INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
DECLARE s record;
BEGIN
    _rows := 0;
    FOR s IN SELECT m."artSIG", m."no" FROM dbo."MaticniPodaciSignalling" m WHERE m."tprocessed" IS NULL ORDER BY m."artSIG" LOOP
        BEGIN
            PERFORM dbo.erp_sync_artikal(s."no");
            UPDATE dbo."MaticniPodaciSignalling" m SET "tprocessed" = LOCALTIMESTAMP, "processedOK" = true, "procmsg" = NULL WHERE m."artSIG" = s."artSIG";
        EXCEPTION WHEN OTHERS THEN
            UPDATE dbo."MaticniPodaciSignalling" m SET "tprocessed" = LOCALTIMESTAMP, "processedOK" = false, "procmsg" = SQLERRM WHERE m."artSIG" = s."artSIG";
        END;
        _rows := _rows + 1;
    END LOOP;
END $$;

-- Failed signals are tried again, items SELVARO has from the ERP without an article signalled anew, then all synced.
CREATE PROCEDURE dbo."MPodaciResetAndSync"(INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
DECLARE n int;
BEGIN
    UPDATE dbo."MaticniPodaciSignalling" m SET "tprocessed" = NULL, "procmsg" = NULL WHERE NOT m."processedOK" AND m."tprocessed" IS NOT NULL;
    INSERT INTO dbo."MaticniPodaciSignalling" ("no", "tsignalled", "processedOK")
    SELECT i."No_", LOCALTIMESTAMP, false FROM dbo."Items_Integration" i
    WHERE NOT EXISTS (SELECT 1 FROM dbo."Artikli" a WHERE a."artikal" = i."No_")
      AND NOT EXISTS (SELECT 1 FROM dbo."MaticniPodaciSignalling" m WHERE m."no" = i."No_" AND m."tprocessed" IS NULL);
    CALL dbo."SELVARO_UTIL_MANUAL_ART_SYNC"(_rows);
    CALL dbo."SELVARO_SyncP_BarKodovi"(n);
END $$;

-- Orders (PorudzbineSignalling, PorudzbineHederi, PorudzbineRazmena)
CREATE FUNCTION dbo.erp_porudzbina(p_pID int) RETURNS smallint LANGUAGE plpgsql AS $$
DECLARE st smallint;
BEGIN
    SELECT s."stID" INTO st FROM dbo."PorudzbineSignalling" s WHERE s."pID" = p_pID;
    IF st IS NULL THEN RAISE EXCEPTION 'Porudžbina % ne postoji', p_pID; END IF;
    RETURN st;
END $$;

-- Lines of an order (or one line) with their tasks and baskets.
CREATE FUNCTION dbo.erp_brisi_linije_porudzbine(p_pID int, p_paID int) RETURNS int LANGUAGE plpgsql AS $$
DECLARE n int;
BEGIN
    DELETE FROM dbo."PorudzbineZadaciLinijeKorpe" k USING dbo."PorudzbineRazmena" r
    WHERE k."paID" = r."paID" AND (r."pID" = p_pID OR r."paID" = p_paID);
    DELETE FROM dbo."PorudzbineZadaciLinije" z USING dbo."PorudzbineRazmena" r WHERE z."paID" = r."paID" AND (r."pID" = p_pID OR r."paID" = p_paID);
    DELETE FROM dbo."PorudzbineRazmena" r WHERE r."pID" = p_pID OR r."paID" = p_paID;
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN n;
END $$;

CREATE PROCEDURE dbo."PorudzbinaSignal_INSERT"("brojPorudzbine" varchar, INOUT "pID" int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM dbo."PorudzbineSignalling" s WHERE s."brojPorudzbine" = "PorudzbinaSignal_INSERT"."brojPorudzbine" AND s."stID" < 5) THEN
        RAISE EXCEPTION 'Porudžbina % već postoji', "brojPorudzbine";
    END IF;
    INSERT INTO dbo."PorudzbineSignalling" ("brojPorudzbine", "tzapoceto", "stID") VALUES ("brojPorudzbine", LOCALTIMESTAMP, 0)
    RETURNING dbo."PorudzbineSignalling"."pID" INTO "pID";
END $$;

CREATE PROCEDURE dbo."PorudzbinaSignal_START"("pID" int, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    IF dbo.erp_porudzbina("pID") <> 0 THEN RAISE EXCEPTION 'Porudžbina % je već predata magacinu', "pID"; END IF;
    UPDATE dbo."PorudzbineSignalling" s SET "stID" = 1, "tzapoceto" = LOCALTIMESTAMP WHERE s."pID" = "PorudzbinaSignal_START"."pID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;

CREATE PROCEDURE dbo."PorudzbinaSignal_FINISHED"("pID" int, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    IF dbo.erp_porudzbina("pID") <> 4 THEN RAISE EXCEPTION 'Porudžbina % nije zatvorena', "pID"; END IF;
    UPDATE dbo."PorudzbineSignalling" s SET "stID" = 5, "tpreuzeto" = LOCALTIMESTAMP WHERE s."pID" = "PorudzbinaSignal_FINISHED"."pID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;

-- An order no station works on is taken back with its header, lines, locks and baskets' rows.
CREATE PROCEDURE dbo."PorudzbinaSignal_DELETE"("pID" int, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF dbo.erp_porudzbina("pID") = 2 THEN RAISE EXCEPTION 'Porudžbina % je u obradi', "pID"; END IF;
    PERFORM dbo.erp_brisi_linije_porudzbine("pID", NULL);
    DELETE FROM dbo."KorpeArtikli" k WHERE k."pID" = "pID";
    DELETE FROM dbo."PorudzbineLocks" l WHERE l."pID" = "pID";
    DELETE FROM dbo."PorudzbineHederi" h WHERE h."pID" = "pID";
    DELETE FROM dbo."PorudzbineSignalling" s WHERE s."pID" = "pID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;

CREATE PROCEDURE dbo."PorudzbinaHeder_INSERT"("pID" int, "Sell_to_Name" varchar DEFAULT NULL, "Sell_to_Customer_No_" varchar DEFAULT NULL,
    "Ship_to_Name" varchar DEFAULT NULL, "Ship_to_Name_2" varchar DEFAULT NULL, "Ship_to_Address" varchar DEFAULT NULL,
    "Ship_to_Address_2" varchar DEFAULT NULL, "Ship_to_City" varchar DEFAULT NULL, "Ship_to_Post_Code" varchar DEFAULT NULL,
    "Posting_Date" timestamp DEFAULT NULL, "Customer_Posting_Group" varchar DEFAULT NULL, "T_Delivery_Period" timestamp DEFAULT NULL,
    "Language_Code" varchar DEFAULT NULL, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    PERFORM dbo.erp_porudzbina("pID");
    IF EXISTS (SELECT 1 FROM dbo."PorudzbineHederi" h WHERE h."pID" = "PorudzbinaHeder_INSERT"."pID") THEN
        RAISE EXCEPTION 'Zaglavlje porudžbine % već postoji', "pID";
    END IF;
    INSERT INTO dbo."PorudzbineHederi" ("pID", "imeKupca", "brojKupca", "imepr", "imepr2", "adresapr", "adresapr2", "gradpr", "pbrojpr",
        "datumknj", "grupaknj", "trok", "kodJezika")
    VALUES ("pID", "Sell_to_Name", "Sell_to_Customer_No_", "Ship_to_Name", "Ship_to_Name_2", "Ship_to_Address", "Ship_to_Address_2",
        "Ship_to_City", "Ship_to_Post_Code", "Posting_Date", "Customer_Posting_Group", "T_Delivery_Period", "Language_Code");
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;

CREATE PROCEDURE dbo."PorudzbinaHeder_UPDATE"("pID" int, "Sell_to_Name" varchar DEFAULT NULL, "Sell_to_Customer_No_" varchar DEFAULT NULL,
    "Ship_to_Name" varchar DEFAULT NULL, "Ship_to_Name_2" varchar DEFAULT NULL, "Ship_to_Address" varchar DEFAULT NULL,
    "Ship_to_Address_2" varchar DEFAULT NULL, "Ship_to_City" varchar DEFAULT NULL, "Ship_to_Post_Code" varchar DEFAULT NULL,
    "Posting_Date" timestamp DEFAULT NULL, "Customer_Posting_Group" varchar DEFAULT NULL, "T_Delivery_Period" timestamp DEFAULT NULL,
    "Language_Code" varchar DEFAULT NULL, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE dbo."PorudzbineHederi" h SET "imeKupca" = "Sell_to_Name", "brojKupca" = "Sell_to_Customer_No_", "imepr" = "Ship_to_Name",
        "imepr2" = "Ship_to_Name_2", "adresapr" = "Ship_to_Address", "adresapr2" = "Ship_to_Address_2", "gradpr" = "Ship_to_City",
        "pbrojpr" = "Ship_to_Post_Code", "datumknj" = "Posting_Date", "grupaknj" = "Customer_Posting_Group", "trok" = "T_Delivery_Period",
        "kodJezika" = "Language_Code"
    WHERE h."pID" = "PorudzbinaHeder_UPDATE"."pID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
    IF _rows = 0 THEN RAISE EXCEPTION 'Zaglavlje porudžbine % ne postoji', "pID"; END IF;
END $$;

CREATE PROCEDURE dbo."PorudzbinaHeder_DELETE"("pID" int, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM dbo."PorudzbineHederi" h WHERE h."pID" = "PorudzbinaHeder_DELETE"."pID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
    IF _rows = 0 THEN RAISE EXCEPTION 'Zaglavlje porudžbine % ne postoji', "pID"; END IF;
END $$;

CREATE PROCEDURE dbo."PorudzbinaHeder_SELECT"("pID" int, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT v.* FROM dbo."vNAV_PorudzbineHederi" v WHERE v."pID" = "PorudzbinaHeder_SELECT"."pID";
END $$;

-- A line: the article by its number, the unit by its code (none: the article's base unit), the line number once per order.
CREATE PROCEDURE dbo."PorudzbinaLinija_INSERT"("pID" int, "Line_No_" int, "No_" varchar, "Qty_to_Ship" numeric, "Unit_of_Measure_Code" varchar,
    INOUT "paID" int DEFAULT NULL, INOUT "artID" int DEFAULT NULL, INOUT "jmID" smallint DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    PERFORM dbo.erp_porudzbina("pID");
    IF EXISTS (SELECT 1 FROM dbo."PorudzbineRazmena" r WHERE r."pID" = "pID" AND r."brReda" = "Line_No_") THEN
        RAISE EXCEPTION 'Red % porudžbine % već postoji', "Line_No_", "pID";
    END IF;
    "artID" := dbo.erp_artid("No_");
    "jmID" := coalesce(dbo.erp_jm("Unit_of_Measure_Code"), (SELECT a."bjmID" FROM dbo."Artikli" a WHERE a."artID" = "artID"));
    INSERT INTO dbo."PorudzbineRazmena" ("pID", "brReda", "artID", "jmID", "trazeno", "odvojeno", "barkodStanje", "odstampano", "tlastchange")
    VALUES ("pID", "Line_No_", "artID", "jmID", "Qty_to_Ship", 0, 0, 0, LOCALTIMESTAMP) RETURNING dbo."PorudzbineRazmena"."paID" INTO "paID";
END $$;

CREATE PROCEDURE dbo."PorudzbinaLinija_DELETE"("paID" int, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    _rows := dbo.erp_brisi_linije_porudzbine(NULL, "paID");
    IF _rows = 0 THEN RAISE EXCEPTION 'Red porudžbine % ne postoji', "paID"; END IF;
END $$;

-- Receipts (PrijemiSignalling, PrijemiHederi with the supplier's delivery PrijemiIsporukeDob, PrijemiRazmena)
CREATE FUNCTION dbo.erp_prijem(p_prID int) RETURNS smallint LANGUAGE plpgsql AS $$
DECLARE st smallint;
BEGIN
    SELECT s."stID" INTO st FROM dbo."PrijemiSignalling" s WHERE s."prID" = p_prID;
    IF st IS NULL THEN RAISE EXCEPTION 'Prijem % ne postoji', p_prID; END IF;
    RETURN st;
END $$;

CREATE FUNCTION dbo.erp_isporuka(p_broj varchar) RETURNS int LANGUAGE plpgsql AS $$
DECLARE id int;
BEGIN
    IF p_broj IS NULL THEN RETURN NULL; END IF;
    SELECT d."priDobID" INTO id FROM dbo."PrijemiIsporukeDob" d WHERE d."brojIsporukeDob" = p_broj ORDER BY d."priDobID" LIMIT 1;
    IF id IS NULL THEN INSERT INTO dbo."PrijemiIsporukeDob" ("brojIsporukeDob", "vreme") VALUES (p_broj, LOCALTIMESTAMP) RETURNING "priDobID" INTO id; END IF;
    RETURN id;
END $$;

CREATE FUNCTION dbo.erp_brisi_linije_prijema(p_prID int, p_praID int) RETURNS int LANGUAGE plpgsql AS $$
DECLARE n int;
BEGIN
    DELETE FROM dbo."PrijemiDeklaracije" d USING dbo."PrijemiRazmena" r WHERE d."praID" = r."praID" AND (r."prID" = p_prID OR r."praID" = p_praID);
    DELETE FROM dbo."PrijemiZadaciLinije" z USING dbo."PrijemiRazmena" r WHERE z."praID" = r."praID" AND (r."prID" = p_prID OR r."praID" = p_praID);
    DELETE FROM dbo."PrijemiRazmena" r WHERE r."prID" = p_prID OR r."praID" = p_praID;
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN n;
END $$;

CREATE PROCEDURE dbo."PrijemSignal_INSERT"("brojPrijema" varchar, INOUT "prID" int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM dbo."PrijemiSignalling" s WHERE s."brojPrijema" = "PrijemSignal_INSERT"."brojPrijema" AND s."stID" < 5) THEN
        RAISE EXCEPTION 'Prijem % već postoji', "brojPrijema";
    END IF;
    INSERT INTO dbo."PrijemiSignalling" ("brojPrijema", "tzapoceto", "stID") VALUES ("brojPrijema", LOCALTIMESTAMP, 0)
    RETURNING dbo."PrijemiSignalling"."prID" INTO "prID";
END $$;

CREATE PROCEDURE dbo."PrijemSignal_START"("prID" int, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    IF dbo.erp_prijem("prID") <> 0 THEN RAISE EXCEPTION 'Prijem % je već predat magacinu', "prID"; END IF;
    UPDATE dbo."PrijemiSignalling" s SET "stID" = 1, "tzapoceto" = LOCALTIMESTAMP WHERE s."prID" = "PrijemSignal_START"."prID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;

CREATE PROCEDURE dbo."PrijemSignal_FINISHED"("prID" int, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    IF dbo.erp_prijem("prID") <> 4 THEN RAISE EXCEPTION 'Prijem % nije zatvoren', "prID"; END IF;
    UPDATE dbo."PrijemiSignalling" s SET "stID" = 5, "tpreuzeto" = LOCALTIMESTAMP WHERE s."prID" = "PrijemSignal_FINISHED"."prID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;

-- The ERP's correction of a receipt's number and status.
CREATE PROCEDURE dbo."PrijemSignal_UPDATE"("prID" int, "brojPrijema" varchar, "stID" dbo.tinyint, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    PERFORM dbo.erp_prijem("prID");
    UPDATE dbo."PrijemiSignalling" s SET "brojPrijema" = coalesce("brojPrijema", s."brojPrijema"), "stID" = coalesce("stID", s."stID"),
        "tpreuzeto" = CASE WHEN "stID" = 5 THEN LOCALTIMESTAMP ELSE s."tpreuzeto" END
    WHERE s."prID" = "prID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;

CREATE PROCEDURE dbo."PrijemSignal_DELETE"("prID" int, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF dbo.erp_prijem("prID") = 2 THEN RAISE EXCEPTION 'Prijem % je u obradi', "prID"; END IF;
    PERFORM dbo.erp_brisi_linije_prijema("prID", NULL);
    DELETE FROM dbo."KorpeArtikli" k WHERE k."prID" = "prID";
    DELETE FROM dbo."PrijemiStanice" t WHERE t."prID" = "prID";
    DELETE FROM dbo."PrijemiLocks" l WHERE l."prID" = "prID";
    DELETE FROM dbo."PrijemiHederi" h WHERE h."prID" = "prID";
    DELETE FROM dbo."PrijemiSignalling" s WHERE s."prID" = "prID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;

CREATE PROCEDURE dbo."PrijemSignal_SELECT"("prID" int, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT v.* FROM dbo."vNAV_PrijemiStatusi" v WHERE v."prID" = "PrijemSignal_SELECT"."prID";
END $$;

CREATE PROCEDURE dbo."PrijemSignal_SELECTbyNo"("No" varchar, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT v.* FROM dbo."vNAV_PrijemiStatusi" v WHERE v."No_" = "No" ORDER BY v."prID";
END $$;

CREATE PROCEDURE dbo."PrijemHeder_INSERT"("prID" int, "Buy_from_Vendor_Name" varchar DEFAULT NULL, "Buy_from_Vendor_No_" varchar DEFAULT NULL,
    "Vendor_Shipment_No_" varchar DEFAULT NULL, "Posting_Date" timestamp DEFAULT NULL, "Vendor_Posting_Group" varchar DEFAULT NULL,
    INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    PERFORM dbo.erp_prijem("prID");
    IF EXISTS (SELECT 1 FROM dbo."PrijemiHederi" h WHERE h."prID" = "PrijemHeder_INSERT"."prID") THEN
        RAISE EXCEPTION 'Zaglavlje prijema % već postoji', "prID";
    END IF;
    INSERT INTO dbo."PrijemiHederi" ("prID", "imeDobavljaca", "brojDobavljaca", "brojIsporukeDob", "datumknj", "grupaknj", "priDobID")
    VALUES ("prID", "Buy_from_Vendor_Name", "Buy_from_Vendor_No_", "Vendor_Shipment_No_", "Posting_Date", "Vendor_Posting_Group",
        dbo.erp_isporuka("Vendor_Shipment_No_"));
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;

CREATE PROCEDURE dbo."PrijemHeder_UPDATE"("prID" int, "Buy_from_Vendor_Name" varchar DEFAULT NULL, "Buy_from_Vendor_No_" varchar DEFAULT NULL,
    "Vendor_Shipment_No_" varchar DEFAULT NULL, "Posting_Date" timestamp DEFAULT NULL, "Vendor_Posting_Group" varchar DEFAULT NULL,
    INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE dbo."PrijemiHederi" h SET "imeDobavljaca" = "Buy_from_Vendor_Name", "brojDobavljaca" = "Buy_from_Vendor_No_",
        "brojIsporukeDob" = "Vendor_Shipment_No_", "datumknj" = "Posting_Date", "grupaknj" = "Vendor_Posting_Group",
        "priDobID" = dbo.erp_isporuka("Vendor_Shipment_No_")
    WHERE h."prID" = "PrijemHeder_UPDATE"."prID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
    IF _rows = 0 THEN RAISE EXCEPTION 'Zaglavlje prijema % ne postoji', "prID"; END IF;
END $$;

CREATE PROCEDURE dbo."PrijemHeder_DELETE"("prID" int, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM dbo."PrijemiHederi" h WHERE h."prID" = "PrijemHeder_DELETE"."prID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
    IF _rows = 0 THEN RAISE EXCEPTION 'Zaglavlje prijema % ne postoji', "prID"; END IF;
END $$;

CREATE PROCEDURE dbo."PrijemHeder_SELECT"("prID" int, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT v.* FROM dbo."vNAV_PrijemHederi" v WHERE v."prID" = "PrijemHeder_SELECT"."prID";
END $$;

CREATE PROCEDURE dbo."PrijemLinija_INSERT"("prID" int, "Line_No_" int, "No_" varchar, "Qty_to_Receive" numeric, "Unit_of_Measure_Code" varchar,
    INOUT "praID" int DEFAULT NULL, INOUT "artID" int DEFAULT NULL, INOUT "jmID" smallint DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    PERFORM dbo.erp_prijem("prID");
    IF EXISTS (SELECT 1 FROM dbo."PrijemiRazmena" r WHERE r."prID" = "prID" AND r."brReda" = "Line_No_") THEN
        RAISE EXCEPTION 'Red % prijema % već postoji', "Line_No_", "prID";
    END IF;
    "artID" := dbo.erp_artid("No_");
    "jmID" := coalesce(dbo.erp_jm("Unit_of_Measure_Code"), (SELECT a."bjmID" FROM dbo."Artikli" a WHERE a."artID" = "artID"));
    INSERT INTO dbo."PrijemiRazmena" ("prID", "brReda", "artID", "jmID", "potrebno", "primljeno", "odstampano", "tlastchange")
    VALUES ("prID", "Line_No_", "artID", "jmID", "Qty_to_Receive", 0, 0, LOCALTIMESTAMP) RETURNING dbo."PrijemiRazmena"."praID" INTO "praID";
END $$;

CREATE PROCEDURE dbo."PrijemLinija_UPDATE"("praID" int, "prID" int, "Line_No_" int, "No_" varchar, "Qty_to_Receive" numeric,
    "Unit_of_Measure_Code" varchar, INOUT "artID" int DEFAULT NULL, INOUT "jmID" smallint DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    "artID" := dbo.erp_artid("No_");
    "jmID" := coalesce(dbo.erp_jm("Unit_of_Measure_Code"), (SELECT a."bjmID" FROM dbo."Artikli" a WHERE a."artID" = "artID"));
    UPDATE dbo."PrijemiRazmena" r SET "brReda" = "Line_No_", "artID" = "artID", "jmID" = "jmID", "potrebno" = "Qty_to_Receive",
        "tlastchange" = LOCALTIMESTAMP
    WHERE r."praID" = "praID" AND r."prID" = "prID";
    IF NOT FOUND THEN RAISE EXCEPTION 'Red % prijema % ne postoji', "praID", "prID"; END IF;
END $$;

CREATE PROCEDURE dbo."PrijemLinija_DELETE"("praID" int, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    _rows := dbo.erp_brisi_linije_prijema(NULL, "praID");
    IF _rows = 0 THEN RAISE EXCEPTION 'Red prijema % ne postoji', "praID"; END IF;
END $$;

-- Supplier deliveries no receipt, pallet or direct separation points at any more.
CREATE PROCEDURE dbo."CleanupPrijemiIsporukeDob"(INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM dbo."PrijemiIsporukeDob" d
    WHERE NOT EXISTS (SELECT 1 FROM dbo."PrijemiHederi" h WHERE h."priDobID" = d."priDobID")
      AND NOT EXISTS (SELECT 1 FROM dbo."Palete" p WHERE p."priDobID" = d."priDobID")
      AND NOT EXISTS (SELECT 1 FROM dbo."DirektnoOdvajanje" o WHERE o."priDobID" = d."priDobID");
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;

-- Counts from the ERP: a count (Popisi, status 1) by name and location, open once; its lines by article number.
CREATE PROCEDURE dbo."SELVARO_P_S_UbaciPopisHeder_NAV"("naziv" varchar, "lokacija" varchar, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    IF EXISTS (SELECT 1 FROM dbo."Popisi" p WHERE p."naziv" = "naziv" AND p."lokacija" IS NOT DISTINCT FROM "lokacija" AND p."stID" < 4) THEN
        RAISE EXCEPTION 'Popis % (%) već postoji', "naziv", "lokacija";
    END IF;
    INSERT INTO dbo."Popisi" ("naziv", "lokacija", "stID", "tzapoceto") VALUES ("naziv", "lokacija", 1, LOCALTIMESTAMP);
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;

CREATE PROCEDURE dbo."SELVARO_P_S_UbaciPopisLiniju_NAV"("naziv" varchar, "lokacija" varchar, "artikal" varchar, "adrpolice" varchar,
    "kolicina" numeric, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE pop int;
BEGIN
    SELECT p."popID" INTO pop FROM dbo."Popisi" p WHERE p."naziv" = "naziv" AND p."lokacija" IS NOT DISTINCT FROM "lokacija" AND p."stID" < 4
    ORDER BY p."popID" DESC LIMIT 1;
    IF pop IS NULL THEN RAISE EXCEPTION 'Popis % (%) ne postoji', "naziv", "lokacija"; END IF;
    INSERT INTO dbo."PopisiLinijeZadaci" ("popID", "artID", "adrpolice", "kolicina", "zstID", "tzapoceto")
    VALUES (pop, dbo.erp_artid("artikal"), "adrpolice", "kolicina", 0, LOCALTIMESTAMP);
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;
