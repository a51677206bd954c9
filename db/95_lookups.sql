-- Reports and lookups: public calls of the context that other programs of the system make. An unknown
-- key gives no row, or NULL outputs.

-- An article by its number, with its base unit's code.
CREATE PROCEDURE dbo."SELVARO_P_getArtikalByArtno"("artno" varchar, INOUT "artID" int DEFAULT NULL, INOUT "artikal" varchar DEFAULT NULL,
    INOUT "opis" varchar DEFAULT NULL, INOUT "adrpolice" varchar DEFAULT NULL, INOUT "adrpolice2" varchar DEFAULT NULL,
    INOUT "bjmID" smallint DEFAULT NULL, INOUT "sifraBJM" varchar DEFAULT NULL, INOUT "faktorp" numeric(18,6) DEFAULT NULL,
    INOUT "kolPoJd" numeric(18,6) DEFAULT NULL, INOUT "netoMasa" numeric(18,3) DEFAULT NULL, INOUT "aversion" bytea DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    SELECT a."artID", a."artikal", a."opis", a."adrpolice", a."adrpolice2", a."bjmID", j."sifraJM", a."faktorp", a."kolPoJd", a."netoMasa", a."version"
    INTO "artID", "artikal", "opis", "adrpolice", "adrpolice2", "bjmID", "sifraBJM", "faktorp", "kolPoJd", "netoMasa", "aversion"
    FROM dbo."Artikli" a LEFT JOIN dbo."JediniceMere" j ON j."jmID" = a."bjmID"
    WHERE a."artikal" = "SELVARO_P_getArtikalByArtno"."artno";
END $$;

-- An article's declaration data in a language: its translated description where there is one, manufacturer,
-- supplier and the supplier's country.
CREATE PROCEDURE dbo."SELVARO_P_GetDeklaracijaByArtID"("artID" int, "kodJID" smallint, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT a."artID", a."artikal", coalesce(ap."opis", a."opis") AS "opis", ap."opis2", a."adrpolice", a."adrpolice2", a."ppodID",
        pp."ProizvOpis", d."naziv" AS "dobavljac", dr."nazivDrzave" AS "drzava", ap."artprID", ap."kodJID"
    FROM dbo."Artikli" a
    LEFT JOIN dbo."ArtikliPrevodi" ap ON ap."artID" = a."artID" AND ap."kodJID" = "SELVARO_P_GetDeklaracijaByArtID"."kodJID"
    LEFT JOIN dbo."ProizvodjackiPodaci" pp ON pp."ppodID" = a."ppodID"
    LEFT JOIN dbo."Dobavljaci" d ON d."dobavljacID" = a."dobavljacID"
    LEFT JOIN dbo."Drzave" dr ON dr."drzavaID" = d."drzavaID"
    WHERE a."artID" = "SELVARO_P_GetDeklaracijaByArtID"."artID";
END $$;

-- The declaration data of every article (the model imports it without a result type).
CREATE PROCEDURE dbo."SELVARO_P_PribaviDeklZaSveArt"(INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT * FROM dbo."SELVARO_VW_DeklZaSveArt" ORDER BY "artikal";
END $$;

-- A receipt line's declaration printed (or not) under a barcode.
CREATE PROCEDURE dbo."SELVARO_P_RegistrujDeklaracijuPrijema"("barkodID" int, "praID" int, "kopija" smallint, "timestamp" timestamp,
    "printed" boolean, INOUT "dkID" int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO dbo."PrijemiDeklaracije" ("barkodID", "praID", "kopija", "timestamp", "printed")
    VALUES ("SELVARO_P_RegistrujDeklaracijuPrijema"."barkodID", "SELVARO_P_RegistrujDeklaracijuPrijema"."praID",
            "SELVARO_P_RegistrujDeklaracijuPrijema"."kopija", "SELVARO_P_RegistrujDeklaracijuPrijema"."timestamp",
            "SELVARO_P_RegistrujDeklaracijuPrijema"."printed")
    RETURNING dbo."PrijemiDeklaracije"."dkID" INTO "dkID";
END $$;

-- The barcodes of the articles kept at a shelf address (first or second).
CREATE PROCEDURE dbo."SELVARO_P_FindBarcodesByAddress"("adresa" varchar, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT b."barkodID", b."barkod", b."jmID", a."artID", a."artikal", a."opis", a."bjmID", a."faktorp", a."adrpolice",
        a."adrpolice2", a."netoMasa", a."kolPoJd", j."sifraJM" AS "sifraBJM"
    FROM dbo."BarKodovi" b JOIN dbo."Artikli" a ON a."artID" = b."artID" LEFT JOIN dbo."JediniceMere" j ON j."jmID" = a."bjmID"
    WHERE "adresa" IN (a."adrpolice", a."adrpolice2") ORDER BY a."artikal", b."barkodID";
END $$;

-- An order line's order, ordered and separated quantity, last change, version and the order's status.
CREATE PROCEDURE dbo."SELVARO_P_CheckStatusPorudzbineBypaID"("paID" int, INOUT "pID" int DEFAULT NULL, INOUT "trazeno" numeric(18,3) DEFAULT NULL,
    INOUT "odvojeno" numeric(18,3) DEFAULT NULL, INOUT "tlastchange" timestamp DEFAULT NULL, INOUT "version" bytea DEFAULT NULL,
    INOUT "stID" dbo.tinyint DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    SELECT r."pID", r."trazeno", r."odvojeno", r."tlastchange", r."version", s."stID"
    INTO "pID", "trazeno", "odvojeno", "tlastchange", "version", "stID"
    FROM dbo."PorudzbineRazmena" r JOIN dbo."PorudzbineSignalling" s ON s."pID" = r."pID"
    WHERE r."paID" = "SELVARO_P_CheckStatusPorudzbineBypaID"."paID";
END $$;

-- The baskets (the model imports it without a result type).
CREATE PROCEDURE dbo."SELVARO_P_GetKorpe"(INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT k."kpID", k."barkod", k."stnLockID", k."vreme" FROM dbo."Korpe" k ORDER BY k."kpID";
END $$;

-- The quantity picked on an order line's task.
CREATE PROCEDURE dbo."PribaviPikiraneKolicine"("paID" int, INOUT "qty" numeric(18,3) DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    SELECT z."pikirano" INTO "qty" FROM dbo."PorudzbineZadaciLinije" z WHERE z."paID" = "PribaviPikiraneKolicine"."paID";
END $$;

-- The stock of an article number: the sum of the ERP's item ledger (stubs/erp.sql here).
CREATE PROCEDURE dbo."SELVARO_P_KolicinaNaStanjuByArtno"("artikalno" varchar, INOUT "kolicina" numeric(18,3) DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    SELECT sum(e."Quantity") INTO "kolicina" FROM dbo."NAV_Item_Ledger_Entry" e WHERE e."Item_No_" = "SELVARO_P_KolicinaNaStanjuByArtno"."artikalno";
END $$;
