-- Worker boards and activity summaries (and the pickers' task reports): they read the logs of
-- db/10_sessions.sql. An opening row is open while no row points at it through parentID. A document is an order in
-- IZDAVANJE (1) and ODVAJANJE (3), a receipt in PRIJEM (2) and ULAGANJE (4), a count in POPIS (5); a logged line
-- (redID) is an order line (paID) in 1 and 3, a receipt line (praID) in 2, a put-away entry (przaID) in 4 and a count
-- line (popaID) in 5. Document logs come as a comma-separated list of dokLogIDs.

-- the documents (dokID) of the listed document logs
CREATE FUNCTION dbo.rep_dokumenti(lista varchar) RETURNS SETOF int LANGUAGE sql STABLE AS $$
    SELECT DISTINCT d."dokID" FROM dbo."DnevnikPristupaDokumentima" d WHERE d."dokLogID" = ANY (string_to_array(lista, ',')::int[]) $$;

-- the line changes logged on these documents in a module, per station (quantity as the sum of the changes)
CREATE FUNCTION dbo.rep_promene_po_stanici(lista varchar, modul smallint)
RETURNS TABLE ("stnID" smallint, kolicina numeric, minvreme timestamp, maxvreme timestamp, verzija bytea, broj int) LANGUAGE sql STABLE AS $$
    SELECT v."das_stnID", sum(v."das_deltavrednost"), min(v."dml_vreme"), max(v."dml_vreme"), max(v."dml_version"), count(DISTINCT v."dml_redID")::int
    FROM dbo."SELVARO_VW_DnevnikModifikacijeLinija" v
    WHERE v."dpm_logApModID" = modul AND v."dpd_dokID" IN (SELECT dbo.rep_dokumenti(lista))
    GROUP BY v."das_stnID" $$;

-- Each station of the type with its latest activation (its closing row once deactivated), the open session of a user
-- with the privilege there and that session's open module. The versions of the optional parts go out as varbinary:
-- SqlClient reads a NULL timestamp column as an empty array, a NULL varbinary as null.
CREATE PROCEDURE dbo."SELVARO_REP_StaniceStanjeSummary"("sttpID" smallint, "privID" smallint, INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR
    SELECT a."stnACTlogID", a."sttpID" AS "sttpID::tinyint", coalesce(z."logActID", a."logActID") AS "das_logActID",
        coalesce(z."vreme", a."vreme") AS "das_vreme", coalesce(z."version", a."version") AS "das_version", z."parentID" AS "das_parentID",
        p."stkLogID", p."privID" AS "dps_privID::tinyint", p."logActID" AS "dps_logActID", p."vreme" AS "dps_vreme", p."version"::bytea AS "dps_version",
        p."parentID" AS "dps_parentID", m."stmodLogID", m."logActID" AS "dpm_logActID", m."vreme" AS "dpm_vreme", m."version"::bytea AS "dpm_version",
        m."parentID" AS "dpm_parentID", k."uID", k."ime" AS "uName", k."version"::bytea AS "kor_version", m."logApModID", tm."nazivModula",
        CASE WHEN m."stmodLogID" IS NOT NULL THEN 'OTVOREN' END AS "aktivnostModula", s."stnID", s."nazivStanice", s."version" AS "stn_version"
    FROM (SELECT DISTINCT ON (d."stnID") d.* FROM dbo."DnevnikAktivacijeStanica" d
          WHERE d."logActID" = 1 AND d."sttpID" = "SELVARO_REP_StaniceStanjeSummary"."sttpID" ORDER BY d."stnID", d."stnACTlogID" DESC) a
    JOIN dbo."Stanice" s ON s."stnID" = a."stnID"
    LEFT JOIN dbo."DnevnikAktivacijeStanica" z ON z."parentID" = a."stnACTlogID"
    LEFT JOIN LATERAL (SELECT u.* FROM dbo."DnevnikPristupaSistemu" u
          WHERE u."stnACTlogID" = a."stnACTlogID" AND z."stnACTlogID" IS NULL AND u."logActID" = 2 AND u."privID" = "SELVARO_REP_StaniceStanjeSummary"."privID"
            AND NOT EXISTS (SELECT 1 FROM dbo."DnevnikPristupaSistemu" x WHERE x."parentID" = u."stkLogID")
          ORDER BY u."stkLogID" DESC LIMIT 1) p ON true
    LEFT JOIN LATERAL (SELECT o.* FROM dbo."DnevnikPristupaModulima" o
          WHERE o."stkLogID" = p."stkLogID" AND o."logActID" = 3
            AND NOT EXISTS (SELECT 1 FROM dbo."DnevnikPristupaModulima" x WHERE x."parentID" = o."stmodLogID")
          ORDER BY o."stmodLogID" DESC LIMIT 1) m ON true
    LEFT JOIN dbo."Korisnici" k ON k."uID" = p."uID"
    LEFT JOIN dbo."DnevnikTipoviModula" tm ON tm."logApModID" = m."logApModID"
    ORDER BY s."nazivStanice", s."stnID";
END $$;

-- The newest versions of the station, user and module logs (and the number of stations): a board reloads its list
-- when one of them moves.
CREATE PROCEDURE dbo."SELVARO_REP_PromeneListeStanica"(INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT (SELECT count(*)::int FROM dbo."Stanice") AS "Column1",
        (SELECT max(d."version") FROM dbo."DnevnikAktivacijeStanica" d) AS "dasV",
        (SELECT max(p."version") FROM dbo."DnevnikPristupaSistemu" p) AS "dpsV",
        (SELECT max(m."version") FROM dbo."DnevnikPristupaModulima" m) AS "dpmV";
END $$;

-- The newest version among the documents open in a module session (the rows the DPD_* procedures list).
CREATE PROCEDURE dbo."SELVARO_REP_DPD_version_by_stmodlogID"("stmodlogID" int, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT max(d."version") AS "version" FROM dbo."DnevnikPristupaDokumentima" d
    WHERE d."stmodLogID" = "SELVARO_REP_DPD_version_by_stmodlogID"."stmodlogID" AND d."logActID" = 4
      AND NOT EXISTS (SELECT 1 FROM dbo."DnevnikPristupaDokumentima" x WHERE x."parentID" = d."dokLogID");
END $$;

-- The newest line change logged on the listed document logs.
CREATE PROCEDURE dbo."SELVARO_REP_DML_MAXv"("dokLogIDs" varchar, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT max(l."version") AS "verzija" FROM dbo."DnevnikModifikacijeLinija" l
    WHERE l."dokLogID" = ANY (string_to_array("dokLogIDs", ',')::int[]);
END $$;

-- The documents open (rows of kind logActID without a closing row) in a module session, with their numbers: orders,
-- receipts with their supplier delivery (group), counts.
CREATE FUNCTION dbo.rep_otvoreni_dokumenti(p_logActID smallint, p_stmodLogID int) RETURNS SETOF dbo."DnevnikPristupaDokumentima"
LANGUAGE sql STABLE AS $$
    SELECT d.* FROM dbo."DnevnikPristupaDokumentima" d WHERE d."stmodLogID" = p_stmodLogID AND d."logActID" = p_logActID
      AND NOT EXISTS (SELECT 1 FROM dbo."DnevnikPristupaDokumentima" x WHERE x."parentID" = d."dokLogID") $$;

CREATE PROCEDURE dbo."SELVARO_REP_DPD_Cekeri_SUM_Izdavanje"("logActID" smallint, "stmodLogID" int, INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT d."dokLogID", d."dokID", d."version", d."vreme", d."stmodLogID", d."parentID", s."brojPorudzbine" AS "brojDokumenta"
    FROM dbo.rep_otvoreni_dokumenti("logActID", "stmodLogID") d JOIN dbo."PorudzbineSignalling" s ON s."pID" = d."dokID" ORDER BY d."dokLogID";
END $$;

CREATE PROCEDURE dbo."SELVARO_REP_DPD_Pikeri_SUM_Odvajanje"("logActID" smallint, "stmodLogID" int, INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT d."dokLogID", d."dokID", d."version", d."vreme", d."stmodLogID", d."parentID", s."brojPorudzbine" AS "brojDokumenta"
    FROM dbo.rep_otvoreni_dokumenti("logActID", "stmodLogID") d JOIN dbo."PorudzbineSignalling" s ON s."pID" = d."dokID" ORDER BY d."dokLogID";
END $$;

CREATE PROCEDURE dbo."SELVARO_REP_DPD_Cekeri_SUM_Prijem"("logActID" smallint, "stmodLogID" int, INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT d."dokLogID", d."dokID", d."version", d."vreme", d."stmodLogID", d."parentID", s."brojPrijema" AS "brojDokumenta",
        i."brojIsporukeDob" AS "brojGrupeDokumenata", i."priDobID"
    FROM dbo.rep_otvoreni_dokumenti("logActID", "stmodLogID") d JOIN dbo."PrijemiSignalling" s ON s."prID" = d."dokID"
    JOIN dbo."PrijemiHederi" h ON h."prID" = s."prID" JOIN dbo."PrijemiIsporukeDob" i ON i."priDobID" = h."priDobID" ORDER BY d."dokLogID";
END $$;

CREATE PROCEDURE dbo."SELVARO_REP_DPD_Pikeri_SUM_Ulaganje"("logActID" smallint, "stmodLogID" int, INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT d."dokLogID", d."dokID", d."version", d."vreme", d."stmodLogID", d."parentID", s."brojPrijema" AS "brojDokumenta",
        i."brojIsporukeDob" AS "brojGrupeDokumenata", i."priDobID"
    FROM dbo.rep_otvoreni_dokumenti("logActID", "stmodLogID") d JOIN dbo."PrijemiSignalling" s ON s."prID" = d."dokID"
    JOIN dbo."PrijemiHederi" h ON h."prID" = s."prID" JOIN dbo."PrijemiIsporukeDob" i ON i."priDobID" = h."priDobID" ORDER BY d."dokLogID";
END $$;

CREATE PROCEDURE dbo."SELVARO_REP_DPD_Pikeri_SUM_Popis"("logActID" smallint, "stmodLogID" int, INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT d."dokLogID", d."dokID", d."version", d."vreme", d."stmodLogID", d."parentID", p."naziv" AS "brojDokumenta"
    FROM dbo.rep_otvoreni_dokumenti("logActID", "stmodLogID") d JOIN dbo."Popisi" p ON p."popID" = d."dokID" ORDER BY d."dokLogID";
END $$;

-- Orders of the listed document logs: requested, separated (checked) and picked quantities of their lines, the first
-- and last change logged on these document logs and its newest version, the number of lines and of articles.
CREATE FUNCTION dbo.rep_sum_porudzbina(lista varchar)
RETURNS TABLE (trazeno numeric, odvojeno numeric, pikirano numeric, minvr timestamp, maxvr timestamp, verzija bytea, broj int, artikala int)
LANGUAGE sql STABLE AS $$
    SELECT r.trazeno, r.odvojeno, r.pikirano, l.minvr, l.maxvr, l.verzija, r.broj, r.artikala
    FROM (SELECT sum(pr."trazeno") AS trazeno, sum(pr."odvojeno") AS odvojeno, sum(z."pikirano") AS pikirano,
                 count(*)::int AS broj, count(DISTINCT pr."artID")::int AS artikala
          FROM dbo."PorudzbineRazmena" pr LEFT JOIN dbo."PorudzbineZadaciLinije" z ON z."paID" = pr."paID"
          WHERE pr."pID" IN (SELECT dbo.rep_dokumenti(lista))) r,
         (SELECT min(m."vreme") AS minvr, max(m."vreme") AS maxvr, max(m."version") AS verzija FROM dbo."DnevnikModifikacijeLinija" m
          WHERE m."dokLogID" = ANY (string_to_array(lista, ',')::int[])) l $$;

CREATE PROCEDURE dbo."SELVARO_REP_DML_Cekeri_SUM_Izdavanje"("dokLogIDs" varchar, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT s.trazeno, s.odvojeno, s.minvr, s.maxvr, s.verzija, s.broj, s.artikala FROM dbo.rep_sum_porudzbina("dokLogIDs") s;
END $$;

CREATE PROCEDURE dbo."SELVARO_REP_DML_Pikeri_SUM_Odvajanje"("dokLogIDs" varchar, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT s.trazeno, s.odvojeno, s.pikirano, s.minvr, s.maxvr, s.verzija, s.broj, s.artikala FROM dbo.rep_sum_porudzbina("dokLogIDs") s;
END $$;

-- What this station received on these receipts (no row when it logged nothing), and the receipts' totals: needed and
-- received on their lines, received as logged and the most one station received.
CREATE PROCEDURE dbo."SELVARO_REP_DML_Cekeri_SUM_Prijem"("dokLogIDs" varchar, "stnID" smallint, INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT p."stnID", p.kolicina AS "primljeno", p.verzija AS "version", p.maxvreme, p.minvreme
    FROM dbo.rep_promene_po_stanici("dokLogIDs", 2::smallint) p WHERE p."stnID" = "SELVARO_REP_DML_Cekeri_SUM_Prijem"."stnID";
END $$;

CREATE PROCEDURE dbo."SELVARO_REP_DML_Cekeri_TOTAL_Prijem"("dokLogIDs" varchar, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT (SELECT sum(p.kolicina) FROM dbo.rep_promene_po_stanici("dokLogIDs", 2::smallint) p) AS "dml_primljeno",
        sum(r."potrebno") AS "potrebno", sum(r."primljeno") AS "primljeno",
        (SELECT max(p.kolicina) FROM dbo.rep_promene_po_stanici("dokLogIDs", 2::smallint) p) AS "maxpr"
    FROM dbo."PrijemiRazmena" r WHERE r."prID" IN (SELECT dbo.rep_dokumenti("dokLogIDs"));
END $$;

-- Put away at this station on these receipts (as logged), and the receipts' totals: received, needed and put away on
-- their lines, the number of lines and the most one station put away.
CREATE PROCEDURE dbo."SELVARO_REP_DML_Pikeri_SUM_Ulaganje"("dokLogIDs" varchar, "stnID" smallint, INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT sum(p.kolicina) AS "ulozeno", min(p.minvreme) AS "minvreme", max(p.maxvreme) AS "maxvreme", max(p.verzija) AS "verzija",
        coalesce(sum(p.broj), 0)::int AS "broj"
    FROM dbo.rep_promene_po_stanici("dokLogIDs", 4::smallint) p WHERE p."stnID" = "SELVARO_REP_DML_Pikeri_SUM_Ulaganje"."stnID";
END $$;

CREATE PROCEDURE dbo."SELVARO_REP_DML_Pikeri_TOTAL_Prijem"("dokLogIDs" varchar, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT sum(r."primljeno") AS "primljeno", sum(r."potrebno") AS "potrebno",
        (SELECT sum(z."kolicina") FROM dbo."PrijemiZadaciLinije" z JOIN dbo."PrijemiRazmena" x ON x."praID" = z."praID"
         WHERE x."prID" IN (SELECT dbo.rep_dokumenti("dokLogIDs"))) AS "ulozeno",
        count(*)::int AS "brojLinija", (SELECT max(p.kolicina) FROM dbo.rep_promene_po_stanici("dokLogIDs", 4::smallint) p) AS "maxul"
    FROM dbo."PrijemiRazmena" r WHERE r."prID" IN (SELECT dbo.rep_dokumenti("dokLogIDs"));
END $$;

-- Counted at this station on these counts (as logged), and the counts' totals: counted on their lines, the most one
-- station counted and the number of lines.
CREATE PROCEDURE dbo."SELVARO_REP_DML_Pikeri_SUM_Popis"("dokLogIDs" varchar, "stnID" smallint, INOUT rs refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT sum(p.kolicina) AS "popisano", min(p.minvreme) AS "minvreme", max(p.maxvreme) AS "maxvreme", max(p.verzija) AS "verzija",
        coalesce(sum(p.broj), 0)::int AS "broj"
    FROM dbo.rep_promene_po_stanici("dokLogIDs", 5::smallint) p WHERE p."stnID" = "SELVARO_REP_DML_Pikeri_SUM_Popis"."stnID";
END $$;

CREATE PROCEDURE dbo."SELVARO_REP_DML_Pikeri_TOTAL_Popis"("dokLogIDs" varchar, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT sum(z."kolicina") AS "popisano", (SELECT max(p.kolicina) FROM dbo.rep_promene_po_stanici("dokLogIDs", 5::smallint) p) AS "maxpopisano",
        count(*)::int AS "broj"
    FROM dbo."PopisiLinijeZadaci" z WHERE z."popID" IN (SELECT dbo.rep_dokumenti("dokLogIDs"));
END $$;

-- the number of a document and the article of a logged line, by module
CREATE FUNCTION dbo.rep_broj_dokumenta(modul smallint, dok int) RETURNS varchar LANGUAGE sql STABLE AS $$
    SELECT CASE WHEN modul IN (1, 3) THEN (SELECT s."brojPorudzbine" FROM dbo."PorudzbineSignalling" s WHERE s."pID" = dok)
                WHEN modul IN (2, 4) THEN (SELECT s."brojPrijema" FROM dbo."PrijemiSignalling" s WHERE s."prID" = dok)
                WHEN modul = 5 THEN (SELECT p."naziv" FROM dbo."Popisi" p WHERE p."popID" = dok) END $$;

CREATE FUNCTION dbo.rep_artikal_linije(modul smallint, red int) RETURNS int LANGUAGE sql STABLE AS $$
    SELECT CASE WHEN modul IN (1, 3) THEN (SELECT r."artID" FROM dbo."PorudzbineRazmena" r WHERE r."paID" = red)
                WHEN modul = 2 THEN (SELECT r."artID" FROM dbo."PrijemiRazmena" r WHERE r."praID" = red)
                WHEN modul = 4 THEN (SELECT r."artID" FROM dbo."PrijemiZadaciLinije" z JOIN dbo."PrijemiRazmena" r ON r."praID" = z."praID" WHERE z."przaID" = red)
                WHEN modul = 5 THEN (SELECT z."artID" FROM dbo."PopisiLinijeZadaci" z WHERE z."popaID" = red) END $$;

-- Activity summary: per user of the privilege (1 checkers, 2 pickers), module and document, the logged quantity and its
-- mass, the first and last change and its newest version; a null filter is no filter, the dates are whole days and
-- take the line changes (a document with none by its opening).
CREATE FUNCTION dbo.rep_sum_radnika(p_privID smallint, p_uID smallint, p_start timestamp, p_end timestamp, p_modul smallint)
RETURNS TABLE ("uID" smallint, "uName" varchar, "logApModID" smallint, "dokID" int, "dokument" varchar, "vrednost" numeric,
    "minvreme" timestamp, "maxvreme" timestamp, "maxversion" bytea, "ukupnaMasa" numeric) LANGUAGE sql STABLE AS $$
    SELECT u."uID", k."ime", m."logApModID", d."dokID", dbo.rep_broj_dokumenta(m."logApModID", d."dokID"), sum(l."deltavrednost"),
        min(l."vreme"), max(l."vreme"), max(l."version"), sum(l."deltavrednost" * a."netoMasa")
    FROM dbo."DnevnikPristupaSistemu" u
    JOIN dbo."Korisnici" k ON k."uID" = u."uID"
    JOIN dbo."DnevnikPristupaModulima" m ON m."stkLogID" = u."stkLogID" AND m."logActID" = 3
    JOIN dbo."DnevnikPristupaDokumentima" d ON d."stmodLogID" = m."stmodLogID" AND d."logActID" = 4
    LEFT JOIN dbo."DnevnikModifikacijeLinija" l ON l."dokLogID" = d."dokLogID"
    LEFT JOIN dbo."Artikli" a ON a."artID" = dbo.rep_artikal_linije(m."logApModID", l."redID")
    WHERE u."logActID" = 2 AND u."privID" = p_privID AND (p_uID IS NULL OR u."uID" = p_uID) AND (p_modul IS NULL OR m."logApModID" = p_modul)
      AND (p_start IS NULL OR coalesce(l."vreme", d."vreme") >= p_start::date)
      AND (p_end IS NULL OR coalesce(l."vreme", d."vreme") < p_end::date + 1)
    GROUP BY u."uID", k."ime", m."logApModID", d."dokID"
    ORDER BY k."ime", m."logApModID", d."dokID" $$;

CREATE PROCEDURE dbo."SELVARO_REP_SUM_Cekeri"("uID" smallint, "startDate" timestamp, "endDate" timestamp, "logApModID" smallint,
    INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT * FROM dbo.rep_sum_radnika(1::smallint, "uID", "startDate", "endDate", "logApModID");
END $$;

CREATE PROCEDURE dbo."SELVARO_REP_SUM_Pikeri"("uID" smallint, "startDate" timestamp, "endDate" timestamp, "logApModID" smallint,
    INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT * FROM dbo.rep_sum_radnika(2::smallint, "uID", "startDate", "endDate", "logApModID");
END $$;

-- Pickers' tasks: the counts assigned to stations, and per order and station its picking entries (first start,
-- picked, requested, picked mass, articles, lines); "active" is a document still to be done (new, active, suspended),
-- the dates whole days of its start, a null filter no filter.
CREATE PROCEDURE dbo."SELVARO_REP_zadaci_Pikeri_PopisiStanice"("samoAktivni" boolean, "startDate" timestamp, "endDate" timestamp,
    INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT ps."popID", ps."stnID", ps."dodeljen", ps."nepAdrese", ps."version", p."popID" AS "popID1", p."naziv", p."lokacija",
        p."stID" AS "stID::tinyint", p."tzapoceto", p."tzavrseno", p."version" AS "version1", s."stnID" AS "stnID1", s."computerName",
        s."nazivStanice", s."IDSTN", s."sttpID" AS "sttpID::tinyint", s."version" AS "version2"
    FROM dbo."PopisiStanice" ps JOIN dbo."Popisi" p ON p."popID" = ps."popID" JOIN dbo."Stanice" s ON s."stnID" = ps."stnID"
    WHERE (NOT coalesce("samoAktivni", false) OR p."stID" IN (1, 2, 3))
      AND ("startDate" IS NULL OR p."tzapoceto" >= "startDate"::date) AND ("endDate" IS NULL OR p."tzapoceto" < "endDate"::date + 1)
    ORDER BY p."tzapoceto", ps."popID", ps."stnID";
END $$;

CREATE PROCEDURE dbo."SELVARO_REP_zadaci_Pikeri_PorudzbineStanice"("samoAktivni" boolean, "stnID" smallint, "startDate" timestamp,
    "endDate" timestamp, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT z."pID", z."stnID", z."TZapoceto", z."odvojeno", z."trazeno", z."masa", z."brojArtikala", z."linija", s."pID" AS "pID1",
        s."brojPorudzbine", s."tzapoceto" AS "tzapoceto1", s."tpreuzeto", s."stID" AS "stID::tinyint", s."version"
    FROM (SELECT r."pID", l."stnID", min(l."tlzapoceta") AS "TZapoceto", sum(l."pikirano") AS "odvojeno", sum(r."trazeno") AS "trazeno",
              sum(l."pikirano" * a."netoMasa") AS "masa", count(DISTINCT r."artID")::int AS "brojArtikala", count(*)::int AS "linija"
          FROM dbo."PorudzbineZadaciLinije" l JOIN dbo."PorudzbineRazmena" r ON r."paID" = l."paID" JOIN dbo."Artikli" a ON a."artID" = r."artID"
          WHERE "SELVARO_REP_zadaci_Pikeri_PorudzbineStanice"."stnID" IS NULL OR l."stnID" = "SELVARO_REP_zadaci_Pikeri_PorudzbineStanice"."stnID"
          GROUP BY r."pID", l."stnID") z
    JOIN dbo."PorudzbineSignalling" s ON s."pID" = z."pID"
    WHERE (NOT coalesce("samoAktivni", false) OR s."stID" IN (1, 2, 3))
      AND ("startDate" IS NULL OR s."tzapoceto" >= "startDate"::date) AND ("endDate" IS NULL OR s."tzapoceto" < "endDate"::date + 1)
    ORDER BY s."tzapoceto", z."pID", z."stnID";
END $$;
