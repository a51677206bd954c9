-- Terminal service calls (job 26): what a handheld terminal (a station of type 2) reads and writes through the MSWW_P_*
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
