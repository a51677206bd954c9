-- Terminal service calls: what a handheld terminal (a station of type 2) reads and writes through the MSWW_P_*
-- procedures. A task is active while it is released and not finished (zstID 1-3) on an order below Zatvoren (stID < 4); a
-- put-away receipt while its zstID is 1-3 (StanjePrijema); a count while its stID is below Zatvoren. samoAktivne NULL is false.
-- A table-valued parameter (pIDs, prIDs: one int column, as AktivnePorudzbine sends pIDs) left out is an empty table, as in
-- SQL Server. A "Versions" call returns the rowversions of the rows its data call returns, in the same order; a
-- "Verziju" call the highest one.

-- Order lines with their task, as GetLinijeZadatakaBystnID_Result has them.
CREATE VIEW dbo.msww_linije AS
SELECT r."pID", r."paID", r."artID", r."barkodStanje", r."brReda", r."jmID", r."odstampano", r."odvojeno", r."tlastchange", r."tlastprint",
    r."trazeno", r."version" AS "Pversion", z."pikirano", z."stnID", z."tlpromenjena", z."tlzapoceta", z."version" AS "Zversion",
    z."zstID" AS "zstID::tinyint", jm."sifraJM"
FROM dbo."PorudzbineZadaciLinije" z
JOIN dbo."PorudzbineRazmena" r ON r."paID" = z."paID"
LEFT JOIN dbo."JediniceMere" jm ON jm."jmID" = r."jmID";

-- The task lines of a station (NULL: all) in the orders p_pids (NULL: all).
CREATE FUNCTION dbo.msww_zadaci(p_stn smallint, p_samo boolean, p_pids int[]) RETURNS SETOF dbo.msww_linije LANGUAGE sql STABLE AS $$
    SELECT l.* FROM dbo.msww_linije l JOIN dbo."PorudzbineSignalling" s ON s."pID" = l."pID"
    WHERE (p_stn IS NULL OR l."stnID" = p_stn) AND (p_pids IS NULL OR l."pID" = ANY (p_pids))
      AND (NOT coalesce(p_samo, false) OR (l."zstID::tinyint" BETWEEN 1 AND 3 AND s."stID" < 4)) $$;

-- Station: an active terminal known by its computer name (NULL when there is none).
CREATE PROCEDURE dbo."MSWW_P_ZP_AuthStanicu"("computerName" varchar, INOUT "stnID" smallint DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    SELECT s."stnID" INTO "stnID" FROM dbo."Stanice" s
    WHERE lower(s."computerName") = lower("MSWW_P_ZP_AuthStanicu"."computerName") AND s."aktivna" AND s."sttpID" = 2
    ORDER BY s."stnID" LIMIT 1;
END $$;

-- Orders and tasks of a station.
CREATE PROCEDURE dbo."MSWW_P_ZP_GetpIDsBystnID"("stnID" smallint, "samoAktivne" boolean, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT DISTINCT z."pID" FROM dbo.msww_zadaci("stnID", "samoAktivne", NULL) z ORDER BY z."pID";
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_GetPorudzbineBystnID"("stnID" smallint, "samoAktivne" boolean, INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT t."Zadataka", t."minStanje" AS "minStanje::tinyint", t."maxStanje" AS "maxStanje::tinyint", t."minTlzapoceta",
        t."maxTlzapoceta", t."minTlpromenjena", t."maxTlpromenjena", s."pID", s."stID" AS "stID::tinyint", s."brojPorudzbine",
        s."tpreuzeto", s."tzapoceto", s."version" AS "Pversion", h."adresapr", h."adresapr2", h."brojKupca", h."datumknj", h."gradpr",
        h."grupaknj", h."imeKupca", h."imepr", h."imepr2", h."pID" AS "pID1", h."pbrojpr", h."trok", h."version" AS "Hversion"
    FROM (SELECT z."pID", count(*)::int AS "Zadataka", min(z."zstID::tinyint") AS "minStanje", max(z."zstID::tinyint") AS "maxStanje",
              min(z."tlzapoceta") AS "minTlzapoceta", max(z."tlzapoceta") AS "maxTlzapoceta",
              min(z."tlpromenjena") AS "minTlpromenjena", max(z."tlpromenjena") AS "maxTlpromenjena"
          FROM dbo.msww_zadaci("stnID", "samoAktivne", NULL) z GROUP BY z."pID") t
    JOIN dbo."PorudzbineSignalling" s ON s."pID" = t."pID" JOIN dbo."PorudzbineHederi" h ON h."pID" = t."pID"
    ORDER BY s."pID";
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_GetPorudzbineVersionsBystnID"("stnID" smallint, "samoAktivne" boolean, INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT s."version" AS "Pversion", h."version" AS "Hversion" FROM dbo."PorudzbineSignalling" s
    JOIN dbo."PorudzbineHederi" h ON h."pID" = s."pID"
    WHERE s."pID" IN (SELECT z."pID" FROM dbo.msww_zadaci("stnID", "samoAktivne", NULL) z) ORDER BY s."pID";
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_GetLinijeZadatakaBystnID"("stnID" smallint, "samoAktivne" boolean, INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT * FROM dbo.msww_zadaci("stnID", "samoAktivne", NULL) z ORDER BY z."pID", z."brReda";
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_GetLinijeZadatakaBypIDs"("samoAktivne" boolean, "pIDs" int[] DEFAULT '{}', INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT * FROM dbo.msww_zadaci(NULL, "samoAktivne", "pIDs") z ORDER BY z."pID", z."brReda";
END $$;

-- Only the lines changed above the versions the terminal holds (a NULL version: all).
CREATE PROCEDURE dbo."MSWW_P_ZP_GetLinijeZadatakaBypIDsAndstnID"("stnID" smallint, "minZversion" bytea, "minPversion" bytea, "samoAktivne" boolean,
    "pIDs" int[] DEFAULT '{}', INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT * FROM dbo.msww_zadaci("stnID", "samoAktivne", "pIDs") z
    WHERE "minZversion" IS NULL OR "minPversion" IS NULL OR z."Zversion" > "minZversion" OR z."Pversion" > "minPversion"
    ORDER BY z."pID", z."brReda";
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_GetLinijeZadatakaVersionsBystnID"("stnID" smallint, "samoAktivne" boolean, INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT z."Pversion", z."Zversion" FROM dbo.msww_zadaci("stnID", "samoAktivne", NULL) z ORDER BY z."pID", z."brReda";
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_GetLinijeZadatakaVersionsBypIDs"("samoAktivne" boolean, "pIDs" int[] DEFAULT '{}', INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT z."Pversion", z."Zversion" FROM dbo.msww_zadaci(NULL, "samoAktivne", "pIDs") z ORDER BY z."pID", z."brReda";
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_GetLinijeZadatakaVersionsBypIDsAndstnID"("stnID" smallint, "samoAktivne" boolean, "pIDs" int[] DEFAULT '{}',
    INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT z."Pversion", z."Zversion" FROM dbo.msww_zadaci("stnID", "samoAktivne", "pIDs") z ORDER BY z."pID", z."brReda";
END $$;

-- The station's released tasks (zstID > 0) in the orders pIDs get the new status.
CREATE PROCEDURE dbo."MSWW_P_ZP_UpdateStatusLinijeZadatakaBypIDs"("stnID" smallint, "zstID" dbo.tinyint, "pIDs" int[] DEFAULT '{}',
    INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM dbo."StatusiZadataka" st WHERE st."zstID" = "MSWW_P_ZP_UpdateStatusLinijeZadatakaBypIDs"."zstID") THEN
        RAISE EXCEPTION 'Nepoznat status zadatka %.', "zstID";
    END IF;
    UPDATE dbo."PorudzbineZadaciLinije" z SET "zstID" = "MSWW_P_ZP_UpdateStatusLinijeZadatakaBypIDs"."zstID", "tlpromenjena" = LOCALTIMESTAMP
    FROM dbo."PorudzbineRazmena" r
    WHERE r."paID" = z."paID" AND r."pID" = ANY ("pIDs") AND z."stnID" = "MSWW_P_ZP_UpdateStatusLinijeZadatakaBypIDs"."stnID"
      AND z."zstID" > 0 AND z."zstID" <> "MSWW_P_ZP_UpdateStatusLinijeZadatakaBypIDs"."zstID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;

-- A pick: the picked quantity of an active task (0 to trazeno, not below what its baskets hold), logged as a line change
-- in the terminal's opened document.
CREATE PROCEDURE dbo."MSWW_P_ZP_UpdatePikirano"("paID" int, "kolicina" numeric(18,3), "dokLogID" int, "logActID" smallint,
    INOUT "redmodLogID" int DEFAULT NULL) LANGUAGE plpgsql AS $$
DECLARE staro numeric(18,3); trazeno numeric(18,3); aktivan boolean; ukorpama numeric(18,3);
BEGIN
    SELECT z."pikirano", r."trazeno", z."zstID" BETWEEN 1 AND 3 AND s."stID" < 4 INTO staro, trazeno, aktivan
    FROM dbo."PorudzbineZadaciLinije" z JOIN dbo."PorudzbineRazmena" r ON r."paID" = z."paID" JOIN dbo."PorudzbineSignalling" s ON s."pID" = r."pID"
    WHERE z."paID" = "MSWW_P_ZP_UpdatePikirano"."paID" FOR UPDATE OF z;
    IF NOT FOUND THEN RAISE EXCEPTION 'Linija % nema zadatak.', "paID"; END IF;
    IF NOT aktivan THEN RAISE EXCEPTION 'Zadatak linije % nije aktivan.', "paID"; END IF;
    SELECT coalesce(sum(k."inkol"), 0) INTO ukorpama FROM dbo."PorudzbineZadaciLinijeKorpe" k WHERE k."paID" = "MSWW_P_ZP_UpdatePikirano"."paID";
    IF "kolicina" IS NULL OR "kolicina" < ukorpama OR "kolicina" > trazeno THEN
        RAISE EXCEPTION 'Količina % nije dozvoljena (traženo %, u korpama %).', "kolicina", trazeno, ukorpama;
    END IF;
    UPDATE dbo."PorudzbineZadaciLinije" z SET "pikirano" = "kolicina", "tlpromenjena" = LOCALTIMESTAMP WHERE z."paID" = "MSWW_P_ZP_UpdatePikirano"."paID";
    CALL dbo."SELVARO_P_ZavediPromenuVrednostiLinije"("dokLogID", "logActID", "paID", "kolicina", "kolicina" - staro, NULL, NULL, NULL, "redmodLogID");
    IF "redmodLogID" IS NULL THEN RAISE EXCEPTION 'Pristup dokumentu % nije zaveden.', "dokLogID"; END IF;
END $$;

-- Open orders with released tasks (pID2), with header and status.
CREATE PROCEDURE dbo."MSWW_P_PribaviPorudzbine"(INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT s."pID", s."brojPorudzbine", s."tzapoceto", s."tpreuzeto", s."stID" AS "stID::tinyint", s."version", h."pID" AS "pID1",
        t."pID" AS "pID2", h."imeKupca", h."brojKupca", h."imepr", h."imepr2", h."adresapr", h."adresapr2", h."gradpr", h."pbrojpr",
        h."datumknj", h."grupaknj", h."trok", h."version" AS "version1", st."stID" AS "stID1::tinyint", st."status", st."opisstatusa"
    FROM dbo."PorudzbineSignalling" s
    JOIN dbo."PorudzbineHederi" h ON h."pID" = s."pID"
    JOIN dbo."Statusi" st ON st."stID" = s."stID"
    JOIN (SELECT DISTINCT z."pID" FROM dbo.msww_zadaci(NULL, true, NULL) z) t ON t."pID" = s."pID"
    ORDER BY s."pID";
END $$;

-- Articles (the columns of PribaviArtikle_Result) of the order lines of pIDs.
CREATE PROCEDURE dbo."MSWW_P_PribaviListuArtBypID"("pIDs" int[] DEFAULT '{}', INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT a."artID", a."artikal", a."opis", a."faktorp", a."bjmID", a."dobavljacID", a."adrpolice", a."adrpolice2", a."ppodID",
        a."netoMasa", a."kolPoJd", jm."sifraJM" AS "sifraBJM", a."version"
    FROM dbo."Artikli" a LEFT JOIN dbo."JediniceMere" jm ON jm."jmID" = a."bjmID"
    WHERE a."artID" IN (SELECT r."artID" FROM dbo."PorudzbineRazmena" r WHERE r."pID" = ANY ("pIDs")) ORDER BY a."artID";
END $$;

-- Baskets. A basket holds the lines of one order; what a line's baskets hold stays within its picked quantity and
-- not below what was taken out of them (outkol). Each change is logged in DnevnikKorpi, chained to the pick's line change.
CREATE FUNCTION dbo.msww_korpa(p_paID int, p_kpID smallint, p_stn smallint, p_kol numeric, p_dodaj boolean, p_logAct smallint, p_redmod int)
RETURNS int LANGUAGE plpgsql AS $$
DECLARE porudzbina int; pikirano numeric; staro numeric; izneto numeric; novo numeric; ostale numeric; log int;
BEGIN
    SELECT r."pID", z."pikirano" INTO porudzbina, pikirano FROM dbo."PorudzbineZadaciLinije" z
    JOIN dbo."PorudzbineRazmena" r ON r."paID" = z."paID" WHERE z."paID" = p_paID;
    IF NOT FOUND THEN RAISE EXCEPTION 'Linija % nema zadatak.', p_paID; END IF;
    IF NOT EXISTS (SELECT 1 FROM dbo."Korpe" k WHERE k."kpID" = p_kpID) THEN RAISE EXCEPTION 'Korpa % ne postoji.', p_kpID; END IF;
    IF EXISTS (SELECT 1 FROM dbo."PorudzbineZadaciLinijeKorpe" k JOIN dbo."PorudzbineRazmena" r ON r."paID" = k."paID"
               WHERE k."kpID" = p_kpID AND r."pID" <> porudzbina) THEN
        RAISE EXCEPTION 'Korpa % pripada drugoj porudžbini.', p_kpID;
    END IF;
    SELECT k."inkol", k."outkol" INTO staro, izneto FROM dbo."PorudzbineZadaciLinijeKorpe" k WHERE k."kpID" = p_kpID AND k."paID" = p_paID FOR UPDATE;
    novo := CASE WHEN p_dodaj THEN coalesce(staro, 0) + p_kol ELSE p_kol END;
    SELECT coalesce(sum(k."inkol"), 0) INTO ostale FROM dbo."PorudzbineZadaciLinijeKorpe" k WHERE k."paID" = p_paID AND k."kpID" <> p_kpID;
    IF novo IS NULL OR novo < coalesce(izneto, 0) OR novo + ostale > pikirano THEN
        RAISE EXCEPTION 'Količina % u korpi % nije dozvoljena (pikirano %, izneto %).', novo, p_kpID, pikirano, coalesce(izneto, 0);
    END IF;
    INSERT INTO dbo."PorudzbineZadaciLinijeKorpe" ("kpID", "paID", "stnID", "inkol", "outkol", "vreme") VALUES (p_kpID, p_paID, p_stn, novo, 0, LOCALTIMESTAMP)
    ON CONFLICT ("kpID", "paID") DO UPDATE SET "inkol" = EXCLUDED."inkol", "stnID" = EXCLUDED."stnID", "vreme" = EXCLUDED."vreme";
    INSERT INTO dbo."DnevnikKorpi" ("redmodLogID", "paID", "kpID", "logActID", "kolicina", "deltakolicina", "vreme")
    VALUES (p_redmod, p_paID, p_kpID, p_logAct, novo, novo - coalesce(staro, 0), LOCALTIMESTAMP) RETURNING "korpaLogID" INTO log;
    RETURN log;
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_IncrementKorpuKolicinu"("paID" int, "kpID" smallint, "stnID" smallint, "incrementQty" numeric(18,3),
    "logActID" smallint, "redmodLogID" int, INOUT "korpaLogID" int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    "korpaLogID" := dbo.msww_korpa("paID", "kpID", "stnID", "incrementQty", true, "logActID", "redmodLogID");
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_UpdateKorpuKolicinu"("paID" int, "kpID" smallint, "stnID" smallint, "kolicina" numeric(18,3),
    "logActID" smallint, "redmodLogID" int, INOUT "korpaLogID" int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    "korpaLogID" := dbo.msww_korpa("paID", "kpID", "stnID", "kolicina", false, "logActID", "redmodLogID");
END $$;

-- The order(s) and station(s) a basket is in use for.
CREATE PROCEDURE dbo."MSWW_P_ZP_PribaviPripadnostKorpe"("kpID" smallint, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT DISTINCT r."pID", k."stnID" FROM dbo."PorudzbineZadaciLinijeKorpe" k JOIN dbo."PorudzbineRazmena" r ON r."paID" = k."paID"
    WHERE k."kpID" = "MSWW_P_ZP_PribaviPripadnostKorpe"."kpID" ORDER BY 1, 2;
END $$;

-- The baskets of the station's active task lines (the columns AktivnePorudzbine reads for a line's baskets).
CREATE PROCEDURE dbo."MSWW_P_ZP_GetPorudzbineZadatkeLinijeKorpe"("stnID" smallint, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT k."kpID", k."paID", k."stnID", k."inkol", k."outkol", k."vreme", k."version" FROM dbo."PorudzbineZadaciLinijeKorpe" k
    WHERE k."paID" IN (SELECT z."paID" FROM dbo.msww_zadaci("MSWW_P_ZP_GetPorudzbineZadatkeLinijeKorpe"."stnID", true, NULL) z) ORDER BY k."paID", k."kpID";
END $$;

-- The receipts assigned to a station (NULL: all) for put-away, with their delivery.
CREATE FUNCTION dbo.msww_ulaganja(p_stn smallint, p_samo boolean) RETURNS TABLE ("prID" int, "stnID" smallint, "priDobID" int)
LANGUAGE sql STABLE AS $$
    SELECT ps."prID", ps."stnID", h."priDobID" FROM dbo."PrijemiStanice" ps
    JOIN dbo."PrijemiSignalling" s ON s."prID" = ps."prID" JOIN dbo."PrijemiHederi" h ON h."prID" = ps."prID"
    WHERE h."priDobID" IS NOT NULL AND (p_stn IS NULL OR ps."stnID" = p_stn)
      AND (NOT coalesce(p_samo, false) OR s."zstID" BETWEEN 1 AND 3) $$;

-- Put-away: the receipts of a delivery assigned to a station; an entry (PrijemiZadaciLinije) puts a quantity of a receipt
-- line at an address, up to what the line still needs (potrebno less what is put away), and is logged (redID = przaID)
-- in the station's opened access to that receipt (dokID = prID) in module ULAGANJE (4), when it has one.
CREATE FUNCTION dbo.msww_ulozi(p_praID int, p_stn smallint, p_adr varchar, p_kol numeric, p_logAct smallint, OUT "przaID" int, OUT "redmodLogID" int)
LANGUAGE plpgsql AS $$
DECLARE dok int;
BEGIN
    INSERT INTO dbo."PrijemiZadaciLinije" ("praID", "stnID", "kolicina", "adrpolice", "vreme") VALUES (p_praID, p_stn, p_kol, p_adr, LOCALTIMESTAMP)
    RETURNING dbo."PrijemiZadaciLinije"."przaID" INTO "przaID";
    SELECT d."dokLogID" INTO dok FROM dbo."DnevnikPristupaDokumentima" d
    JOIN dbo."DnevnikPristupaModulima" m ON m."stmodLogID" = d."stmodLogID" AND m."logApModID" = 4
    JOIN dbo."DnevnikPristupaSistemu" p ON p."stkLogID" = m."stkLogID"
    JOIN dbo."DnevnikAktivacijeStanica" a ON a."stnACTlogID" = p."stnACTlogID" AND a."stnID" = p_stn
    JOIN dbo."PrijemiRazmena" r ON r."praID" = p_praID AND r."prID" = d."dokID"
    WHERE d."logActID" = 4 AND NOT EXISTS (SELECT 1 FROM dbo."DnevnikPristupaDokumentima" z WHERE z."parentID" = d."dokLogID")
    ORDER BY d."dokLogID" DESC LIMIT 1;
    IF dok IS NOT NULL THEN
        CALL dbo."SELVARO_P_ZavediPromenuVrednostiLinije"(dok, p_logAct, "przaID", p_kol, p_kol, NULL, NULL, NULL, "redmodLogID");
    END IF;
END $$;

-- What a receipt line still needs, when its receipt is on active put-away at the station (else no row).
CREATE FUNCTION dbo.msww_ostatak(p_stn smallint) RETURNS TABLE ("praID" int, "prID" int, "brReda" int, "artID" int, "priDobID" int, ostatak numeric)
LANGUAGE sql STABLE AS $$
    SELECT r."praID", r."prID", r."brReda", r."artID", u."priDobID",
        r."potrebno" - coalesce((SELECT sum(z."kolicina") FROM dbo."PrijemiZadaciLinije" z WHERE z."praID" = r."praID"), 0)
    FROM dbo."PrijemiRazmena" r JOIN dbo.msww_ulaganja(p_stn, true) u ON u."prID" = r."prID" $$;

-- uloziPunuKolicinu: all the line still needs, whatever kolicina says.
CREATE PROCEDURE dbo."MSWW_P_ZP_PrijemiZadaciLinijeINSERT"("praID" int, "stnID" smallint, "adrpolice" varchar, "kolicina" numeric(18,3),
    "uloziPunuKolicinu" boolean, "logActID" smallint, INOUT "przaID" int DEFAULT NULL, INOUT "ulozenaKolicina" numeric(18,3) DEFAULT NULL,
    INOUT "redmodLogID" int DEFAULT NULL) LANGUAGE plpgsql AS $$
DECLARE ostalo numeric;
BEGIN
    IF "stnID" IS NOT NULL THEN
        SELECT o.ostatak INTO ostalo FROM dbo.msww_ostatak("stnID") o WHERE o."praID" = "MSWW_P_ZP_PrijemiZadaciLinijeINSERT"."praID";
    END IF;
    IF ostalo IS NULL THEN RAISE EXCEPTION 'Linija prijema % nije na ulaganju na stanici %.', "praID", "stnID"; END IF;
    "ulozenaKolicina" := CASE WHEN coalesce("uloziPunuKolicinu", false) THEN ostalo ELSE "kolicina" END;
    IF "ulozenaKolicina" IS NULL OR "ulozenaKolicina" <= 0 OR "ulozenaKolicina" > ostalo THEN
        RAISE EXCEPTION 'Količina % nije dozvoljena (ostalo je %).', "ulozenaKolicina", ostalo;
    END IF;
    SELECT u."przaID", u."redmodLogID" INTO "przaID", "redmodLogID" FROM dbo.msww_ulozi("praID", "stnID", "adrpolice", "ulozenaKolicina", "logActID") u;
END $$;

-- An article of a delivery: kolicina spread over the lines of that article in order, each up to what it needs; what is over
-- goes to the last line with uloziVisak, else nothing is put (ulozenoOK false) and ulozenVisak tells the surplus.
CREATE PROCEDURE dbo."MSWW_P_ZP_PrijemiZadaciLinijeINSERTBypriDobID"("priDobID" int, "artID" int, "stnID" smallint, "adrpolice" varchar,
    "kolicina" numeric(18,3), "uloziVisak" boolean, "logActID" smallint, INOUT "ulozenoOK" boolean DEFAULT NULL, INOUT "przaID" int DEFAULT NULL,
    INOUT "ulozenaKolicina" numeric(18,3) DEFAULT NULL, INOUT "ulozenVisak" numeric(18,3) DEFAULT NULL) LANGUAGE plpgsql AS $$
DECLARE linije int[]; ostaci numeric[]; ostalo numeric := "kolicina"; deo numeric; n int;
BEGIN
    "ulozenoOK" := false; "ulozenaKolicina" := 0; "ulozenVisak" := 0;
    SELECT array_agg(o."praID" ORDER BY o."prID", o."brReda"), array_agg(greatest(o.ostatak, 0) ORDER BY o."prID", o."brReda")
    INTO linije, ostaci FROM dbo.msww_ostatak("stnID") o
    WHERE o."priDobID" = "MSWW_P_ZP_PrijemiZadaciLinijeINSERTBypriDobID"."priDobID" AND o."artID" = "MSWW_P_ZP_PrijemiZadaciLinijeINSERTBypriDobID"."artID";
    IF linije IS NULL OR "kolicina" IS NULL OR "kolicina" <= 0 THEN RETURN; END IF;
    n := array_length(linije, 1);
    "ulozenVisak" := greatest("kolicina" - (SELECT sum(v) FROM unnest(ostaci) v), 0);
    IF "ulozenVisak" > 0 AND NOT coalesce("uloziVisak", false) THEN RETURN; END IF;
    FOR i IN 1..n LOOP
        deo := CASE WHEN i = n THEN ostalo ELSE least(ostaci[i], ostalo) END;
        IF deo > 0 THEN
            SELECT u."przaID" INTO "przaID" FROM dbo.msww_ulozi(linije[i], "stnID", "adrpolice", deo, "logActID") u;
            ostalo := ostalo - deo;
        END IF;
    END LOOP;
    "ulozenaKolicina" := "kolicina"; "ulozenoOK" := true;
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_PrijemiZadaciLinijeINSERTByBrIspDob"("brojIsporukeDob" varchar, "artID" int, "stnID" smallint, "adrpolice" varchar,
    "kolicina" numeric(18,3), "uloziVisak" boolean, "logActID" smallint, INOUT "ulozenoOK" boolean DEFAULT NULL, INOUT "przaID" int DEFAULT NULL,
    INOUT "ulozenaKolicina" numeric(18,3) DEFAULT NULL, INOUT "ulozenVisak" numeric(18,3) DEFAULT NULL) LANGUAGE plpgsql AS $$
DECLARE isporuka int;
BEGIN
    SELECT d."priDobID" INTO isporuka FROM dbo."PrijemiIsporukeDob" d
    WHERE d."brojIsporukeDob" = "MSWW_P_ZP_PrijemiZadaciLinijeINSERTByBrIspDob"."brojIsporukeDob" ORDER BY d."priDobID" DESC LIMIT 1;
    CALL dbo."MSWW_P_ZP_PrijemiZadaciLinijeINSERTBypriDobID"(isporuka, "artID", "stnID", "adrpolice", "kolicina", "uloziVisak", "logActID",
        "ulozenoOK", "przaID", "ulozenaKolicina", "ulozenVisak");
END $$;

-- One row a delivery assigned to the station, its receipts' statuses and highest versions.
CREATE PROCEDURE dbo."MSWW_P_ZP_GetUlaganjaBystnID"("stnID" smallint, "samoAktivne" boolean, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT u."priDobID", d."brojIsporukeDob", u."stnID", min(s."zstID") AS "minzstID::tinyint", max(s."zstID") AS "maxzstID::tinyint",
        min(s."stID") AS "minstID::tinyint", max(s."stID") AS "maxstID::tinyint", max(ps."vreme") AS "vreme", max(h."version") AS "Hversion",
        max(s."version") AS "Pversion", max(ps."version") AS "PSTversion"
    FROM dbo.msww_ulaganja("stnID", "samoAktivne") u
    JOIN dbo."PrijemiIsporukeDob" d ON d."priDobID" = u."priDobID" JOIN dbo."PrijemiSignalling" s ON s."prID" = u."prID"
    JOIN dbo."PrijemiHederi" h ON h."prID" = u."prID" JOIN dbo."PrijemiStanice" ps ON ps."prID" = u."prID" AND ps."stnID" = u."stnID"
    GROUP BY u."priDobID", d."brojIsporukeDob", u."stnID" ORDER BY u."priDobID", u."stnID";
END $$;

-- The same assignments one row a receipt.
CREATE PROCEDURE dbo."MSWW_P_ZP_GetUlaganjaBystnID_BAK"("stnID" smallint, "samoAktivne" boolean, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT h."brojDobavljaca", h."brojIsporukeDob", h."datumknj", h."grupaknj", h."imeDobavljaca", h."version" AS "Hversion", ps."stnID",
        ps."vreme", ps."version" AS "PSTversion", s."prID", s."brojPrijema", s."tpreuzeto", s."tzapoceto", s."version" AS "Pversion",
        s."stID" AS "stID::tinyint", s."zstID" AS "zstID::tinyint"
    FROM dbo.msww_ulaganja("stnID", "samoAktivne") u
    JOIN dbo."PrijemiSignalling" s ON s."prID" = u."prID" JOIN dbo."PrijemiHederi" h ON h."prID" = u."prID"
    JOIN dbo."PrijemiStanice" ps ON ps."prID" = u."prID" AND ps."stnID" = u."stnID"
    ORDER BY s."prID", ps."stnID";
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_GetUlaganjaVersionsBystnID"("stnID" smallint, "samoAktivne" boolean, INOUT "lineCount" int DEFAULT NULL,
    INOUT "maxHVersion" bytea DEFAULT NULL, INOUT "maxPSTVersion" bytea DEFAULT NULL, INOUT "maxPVersion" bytea DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    SELECT count(*)::int, max(h."version"), max(ps."version"), max(s."version") INTO "lineCount", "maxHVersion", "maxPSTVersion", "maxPVersion"
    FROM dbo.msww_ulaganja("stnID", "samoAktivne") u
    JOIN dbo."PrijemiSignalling" s ON s."prID" = u."prID" JOIN dbo."PrijemiHederi" h ON h."prID" = u."prID"
    JOIN dbo."PrijemiStanice" ps ON ps."prID" = u."prID" AND ps."stnID" = u."stnID";
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_GetUlaganjaprIDsByPriDobID"("priDobID" int, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT h."prID", d."brojIsporukeDob", d."priDobID" FROM dbo."PrijemiHederi" h JOIN dbo."PrijemiIsporukeDob" d ON d."priDobID" = h."priDobID"
    WHERE h."priDobID" = "MSWW_P_ZP_GetUlaganjaprIDsByPriDobID"."priDobID" ORDER BY h."prID";
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_GetLinijeUlaganjaByPriDobID"("priDobID" int, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT r."praID", r."prID", r."brReda", r."artID", r."jmID", r."potrebno", r."tlastchange", r."version", h."priDobID"
    FROM dbo."PrijemiRazmena" r JOIN dbo."PrijemiHederi" h ON h."prID" = r."prID"
    WHERE h."priDobID" = "MSWW_P_ZP_GetLinijeUlaganjaByPriDobID"."priDobID" ORDER BY r."prID", r."brReda";
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_GetLinijeUlaganjaByPrIDs"("prIDs" int[] DEFAULT '{}', INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT r."praID", r."prID", r."brReda", r."artID", r."jmID", r."potrebno", r."tlastchange", r."version", h."priDobID"
    FROM dbo."PrijemiRazmena" r LEFT JOIN dbo."PrijemiHederi" h ON h."prID" = r."prID"
    WHERE r."prID" = ANY ("prIDs") ORDER BY r."prID", r."brReda";
END $$;

-- Counts assigned to the station.
CREATE PROCEDURE dbo."MSWW_P_ZP_GetPopiseBystnID"("stnID" smallint, "samoAktivne" boolean, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT p."popID", p."naziv", p."lokacija", p."stID" AS "stID::tinyint", p."tzapoceto", p."tzavrseno", p."version", ps."stnID"
    FROM dbo."PopisiStanice" ps JOIN dbo."Popisi" p ON p."popID" = ps."popID"
    WHERE ps."stnID" = "MSWW_P_ZP_GetPopiseBystnID"."stnID" AND (NOT coalesce("samoAktivne", false) OR p."stID" < 4) ORDER BY p."popID";
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_GetPopiseVersionsBystnID"("stnID" smallint, "samoAktivne" boolean, INOUT "lineCount" int DEFAULT NULL,
    INOUT "maxVersion" bytea DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    SELECT count(*)::int, dbo.bytea_larger(max(p."version"), max(ps."version")) INTO "lineCount", "maxVersion"
    FROM dbo."PopisiStanice" ps JOIN dbo."Popisi" p ON p."popID" = ps."popID"
    WHERE ps."stnID" = "MSWW_P_ZP_GetPopiseVersionsBystnID"."stnID" AND (NOT coalesce("samoAktivne", false) OR p."stID" < 4);
END $$;

-- A counted line on a count below Zatvoren assigned to the station; an address other than the article's two only where the
-- station may count unknown addresses (nepAdrese). Logged (redID = popaID) in the given opened document.
CREATE PROCEDURE dbo."MSWW_P_ZP_PopisLinijeZadaciINSERT"("popID" int, "artID" int, "adrpolice" varchar, "kolicina" numeric(18,3), "stnID" smallint,
    "dokLogID" int, "logActID" smallint, INOUT "popaID" int DEFAULT NULL) LANGUAGE plpgsql AS $$
DECLARE status smallint; nepoznate boolean; a record; log int;
BEGIN
    SELECT p."stID", ps."nepAdrese" INTO status, nepoznate FROM dbo."Popisi" p
    LEFT JOIN dbo."PopisiStanice" ps ON ps."popID" = p."popID" AND ps."stnID" = "MSWW_P_ZP_PopisLinijeZadaciINSERT"."stnID"
    WHERE p."popID" = "MSWW_P_ZP_PopisLinijeZadaciINSERT"."popID";
    IF status IS NULL OR status >= 4 THEN RAISE EXCEPTION 'Popis % nije otvoren.', "popID"; END IF;
    IF nepoznate IS NULL THEN RAISE EXCEPTION 'Popis % nije dodeljen stanici %.', "popID", "stnID"; END IF;
    SELECT x."adrpolice", x."adrpolice2" INTO a FROM dbo."Artikli" x WHERE x."artID" = "MSWW_P_ZP_PopisLinijeZadaciINSERT"."artID";
    IF NOT FOUND THEN RAISE EXCEPTION 'Artikal % ne postoji.', "artID"; END IF;
    IF NOT nepoznate AND "adrpolice" IS DISTINCT FROM a."adrpolice" AND "adrpolice" IS DISTINCT FROM a."adrpolice2" THEN
        RAISE EXCEPTION 'Adresa % nije adresa artikla %.', "adrpolice", "artID";
    END IF;
    IF "kolicina" IS NULL OR "kolicina" < 0 THEN RAISE EXCEPTION 'Količina % nije dozvoljena.', "kolicina"; END IF;
    INSERT INTO dbo."PopisiLinijeZadaci" ("popID", "artID", "adrpolice", "kolicina", "zstID", "tzapoceto", "stnID")
    VALUES ("popID", "artID", "adrpolice", "kolicina", 4, LOCALTIMESTAMP, "stnID") RETURNING dbo."PopisiLinijeZadaci"."popaID" INTO "popaID";
    IF "dokLogID" IS NOT NULL THEN
        CALL dbo."SELVARO_P_ZavediPromenuVrednostiLinije"("dokLogID", "logActID", "popaID", "kolicina", "kolicina", NULL, NULL, NULL, log);
    END IF;
END $$;

-- Articles and barcodes.
-- The articles a station needs: all where it counts (or for no station), else those of its tasks and put-aways.
CREATE FUNCTION dbo.msww_artikli(p_stn smallint, p_samo boolean) RETURNS SETOF int LANGUAGE sql STABLE AS $$
    SELECT a."artID" FROM dbo."Artikli" a
    WHERE p_stn IS NULL
       OR EXISTS (SELECT 1 FROM dbo."PopisiStanice" ps JOIN dbo."Popisi" p ON p."popID" = ps."popID"
                  WHERE ps."stnID" = p_stn AND (NOT coalesce(p_samo, false) OR p."stID" < 4))
       OR a."artID" IN (SELECT z."artID" FROM dbo.msww_zadaci(p_stn, p_samo, NULL) z)
       OR a."artID" IN (SELECT r."artID" FROM dbo."PrijemiRazmena" r JOIN dbo.msww_ulaganja(p_stn, p_samo) u ON u."prID" = r."prID") $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_PribaviArtikle"("stnID" smallint, "samoAktivne" boolean, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT a."artID", a."artikal", a."opis", a."faktorp", a."bjmID", a."dobavljacID", a."adrpolice", a."adrpolice2", a."ppodID",
        a."netoMasa", a."kolPoJd", jm."sifraJM" AS "sifraBJM", a."version"
    FROM dbo."Artikli" a LEFT JOIN dbo."JediniceMere" jm ON jm."jmID" = a."bjmID"
    WHERE a."artID" IN (SELECT dbo.msww_artikli("stnID", "samoAktivne")) ORDER BY a."artID";
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_PribaviArtikleVerziju"("stnID" smallint, "samoAktivne" boolean, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT max(a."version") AS "verzija" FROM dbo."Artikli" a WHERE a."artID" IN (SELECT dbo.msww_artikli("stnID", "samoAktivne"));
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_PribaviArtikleZaPorudzbine"("stnID" smallint, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT a."artID", a."artikal", a."opis", a."faktorp", a."bjmID", a."dobavljacID", a."adrpolice", a."adrpolice2", a."ppodID",
        a."netoMasa", a."kolPoJd", jm."sifraJM" AS "sifraBJM", a."version"
    FROM dbo."Artikli" a LEFT JOIN dbo."JediniceMere" jm ON jm."jmID" = a."bjmID"
    WHERE a."artID" IN (SELECT z."artID" FROM dbo.msww_zadaci("stnID", true, NULL) z) ORDER BY a."artID";
END $$;

-- artID: the receipt line's article, artID1: the article row's.
CREATE PROCEDURE dbo."MSWW_P_ZP_PribaviArtikleZaUlaganja"("stnID" smallint, "priDobID" int, "samoAktivne" boolean, INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT DISTINCT r."artID", a."artID" AS "artID1", a."artikal", a."opis", a."bjmID", a."faktorp", a."dobavljacID", a."adrpolice",
        a."adrpolice2", a."ppodID", a."netoMasa", a."kolPoJd", a."version"
    FROM dbo.msww_ulaganja("stnID", "samoAktivne") u JOIN dbo."PrijemiRazmena" r ON r."prID" = u."prID" JOIN dbo."Artikli" a ON a."artID" = r."artID"
    WHERE "MSWW_P_ZP_PribaviArtikleZaUlaganja"."priDobID" IS NULL OR u."priDobID" = "MSWW_P_ZP_PribaviArtikleZaUlaganja"."priDobID" ORDER BY r."artID";
END $$;

-- Barcodes: artID the article asked for, artID1 the barcode row's.
CREATE PROCEDURE dbo."MSWW_P_ZP_PribaviBarkodove"("stnID" smallint, "samoAktivne" boolean, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT x."artID", b."barkodID", b."artID" AS "artID1", b."jmID", b."barkod", b."version"
    FROM dbo.msww_artikli("stnID", "samoAktivne") x("artID") JOIN dbo."BarKodovi" b ON b."artID" = x."artID" ORDER BY b."barkodID";
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_PribaviBarkodoveVerziju"("stnID" smallint, "samoAktivne" boolean, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT max(b."version") AS "verzija" FROM dbo."BarKodovi" b WHERE b."artID" IN (SELECT dbo.msww_artikli("stnID", "samoAktivne"));
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_PribaviBarkodovePorudzbina"("stnID" smallint, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT b."artID", b."barkodID", b."artID" AS "artID1", b."jmID", b."barkod", b."version" FROM dbo."BarKodovi" b
    WHERE b."artID" IN (SELECT z."artID" FROM dbo.msww_zadaci("stnID", true, NULL) z) ORDER BY b."barkodID";
END $$;

CREATE PROCEDURE dbo."MSWW_P_ZP_PribaviBarkodovePrijema"("priDobID" int, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT b."artID", b."barkodID", b."artID" AS "artID1", b."jmID", b."barkod", b."version" FROM dbo."BarKodovi" b
    WHERE b."artID" IN (SELECT r."artID" FROM dbo."PrijemiRazmena" r JOIN dbo."PrijemiHederi" h ON h."prID" = r."prID"
                        WHERE h."priDobID" = "MSWW_P_ZP_PribaviBarkodovePrijema"."priDobID") ORDER BY b."barkodID";
END $$;
