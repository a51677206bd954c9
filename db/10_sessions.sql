-- Sessions: stations, users, modules and document access, with their logs, and
-- AddUser and UserEdit. Log kinds (logActID) as db/02_lookups.sql names them; an opening row is open while
-- no row points at it through parentID, and closing it adds that row.

CREATE PROCEDURE dbo."ZavediNovuStanicu"("IDSTN" uuid, "computerName" varchar, "nazivStanice" varchar, "sttpID" dbo.tinyint,
    INOUT "stnID" smallint DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    SELECT s."stnID" INTO "stnID" FROM dbo."Stanice" s WHERE s."IDSTN" = "ZavediNovuStanicu"."IDSTN";
    IF "stnID" IS NULL THEN
        INSERT INTO dbo."Stanice" ("computerName", "nazivStanice", "IDSTN", "sttpID", "aktivna")
        VALUES ("ZavediNovuStanicu"."computerName", "ZavediNovuStanicu"."nazivStanice", "ZavediNovuStanicu"."IDSTN", "ZavediNovuStanicu"."sttpID", true)
        RETURNING dbo."Stanice"."stnID" INTO "stnID";
    END IF;
END $$;

CREATE PROCEDURE dbo."AuthStanicu"("IDSTN" uuid, "sttpID" dbo.tinyint, INOUT "stnID" smallint DEFAULT NULL,
    INOUT "computerName" varchar DEFAULT NULL, INOUT "nazivStanice" varchar DEFAULT NULL, INOUT "stnACTlogID" int DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    SELECT s."stnID", s."computerName", s."nazivStanice" INTO "stnID", "computerName", "nazivStanice"
    FROM dbo."Stanice" s WHERE s."IDSTN" = "AuthStanicu"."IDSTN" AND s."aktivna";
    IF "stnID" IS NOT NULL THEN
        INSERT INTO dbo."DnevnikAktivacijeStanica" ("stnID", "sttpID", "logActID", "vreme")
        VALUES ("stnID", "AuthStanicu"."sttpID", 1, LOCALTIMESTAMP) RETURNING dbo."DnevnikAktivacijeStanica"."stnACTlogID" INTO "stnACTlogID";
    END IF;
END $$;

CREATE PROCEDURE dbo."StationNameChange"("stnID" smallint, "computerName" varchar, "nazivStanice" varchar, INOUT _rows int DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE dbo."Stanice" s SET "computerName" = "StationNameChange"."computerName", "nazivStanice" = "StationNameChange"."nazivStanice"
    WHERE s."stnID" = "StationNameChange"."stnID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;

CREATE PROCEDURE dbo."DeauthStanicu"("stnID" smallint, "stnACTlogID" int, INOUT "logoutOK" boolean DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO dbo."DnevnikAktivacijeStanica" ("stnID", "sttpID", "logActID", "vreme", "parentID")
    SELECT d."stnID", d."sttpID", 5, LOCALTIMESTAMP, d."stnACTlogID" FROM dbo."DnevnikAktivacijeStanica" d
    WHERE d."stnACTlogID" = "DeauthStanicu"."stnACTlogID" AND d."stnID" = "DeauthStanicu"."stnID" AND d."logActID" = 1
      AND NOT EXISTS (SELECT 1 FROM dbo."DnevnikAktivacijeStanica" z WHERE z."parentID" = d."stnACTlogID");
    "logoutOK" := FOUND;
END $$;

-- A user with an open session at this station activation gets that session back, not a new one.
CREATE PROCEDURE dbo."AuthUser"("login" varchar, "passdigest" varchar, "privID" dbo.tinyint, "stnACTlogID" int,
    INOUT "uID" smallint DEFAULT NULL, INOUT "ime" varchar DEFAULT NULL, INOUT "stkLogID" int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    SELECT k."uID", k."ime" INTO "uID", "ime" FROM dbo."Korisnici" k
    JOIN dbo."KorisniciOvlascenja" o ON o."uID" = k."uID" AND o."privID" = "AuthUser"."privID"
    WHERE lower(k."login") = lower("AuthUser"."login") AND upper(k."pass") = upper("AuthUser"."passdigest")
      AND EXISTS (SELECT 1 FROM dbo."DnevnikAktivacijeStanica" d WHERE d."stnACTlogID" = "AuthUser"."stnACTlogID" AND d."logActID" = 1
                    AND NOT EXISTS (SELECT 1 FROM dbo."DnevnikAktivacijeStanica" z WHERE z."parentID" = d."stnACTlogID"));
    IF "uID" IS NULL THEN
        "ime" := NULL;
        RETURN;
    END IF;
    SELECT p."stkLogID" INTO "stkLogID" FROM dbo."DnevnikPristupaSistemu" p
    WHERE p."uID" = "AuthUser"."uID" AND p."stnACTlogID" = "AuthUser"."stnACTlogID" AND p."logActID" = 2
      AND NOT EXISTS (SELECT 1 FROM dbo."DnevnikPristupaSistemu" z WHERE z."parentID" = p."stkLogID");
    IF "stkLogID" IS NULL THEN
        INSERT INTO dbo."DnevnikPristupaSistemu" ("uID", "privID", "stnACTlogID", "logActID", "vreme")
        VALUES ("uID", "AuthUser"."privID", "AuthUser"."stnACTlogID", 2, LOCALTIMESTAMP) RETURNING dbo."DnevnikPristupaSistemu"."stkLogID" INTO "stkLogID";
    END IF;
END $$;

CREATE PROCEDURE dbo."DeauthUser"("uID" smallint, "stkLogId" int, "stnACTlogID" int, INOUT "logoutOK" boolean DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO dbo."DnevnikPristupaSistemu" ("uID", "privID", "stnACTlogID", "logActID", "vreme", "parentID")
    SELECT p."uID", p."privID", p."stnACTlogID", 6, LOCALTIMESTAMP, p."stkLogID" FROM dbo."DnevnikPristupaSistemu" p
    WHERE p."stkLogID" = "DeauthUser"."stkLogId" AND p."uID" = "DeauthUser"."uID" AND p."stnACTlogID" = "DeauthUser"."stnACTlogID" AND p."logActID" = 2
      AND NOT EXISTS (SELECT 1 FROM dbo."DnevnikPristupaSistemu" z WHERE z."parentID" = p."stkLogID");
    "logoutOK" := FOUND;
END $$;

CREATE PROCEDURE dbo."AuthModul"("stkLogID" int, "logApModID" smallint, INOUT "stmodLogID" int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO dbo."DnevnikPristupaModulima" ("stkLogID", "logApModID", "logActID", "vreme")
    SELECT p."stkLogID", "AuthModul"."logApModID", 3, LOCALTIMESTAMP FROM dbo."DnevnikPristupaSistemu" p
    WHERE p."stkLogID" = "AuthModul"."stkLogID" AND p."logActID" = 2
      AND NOT EXISTS (SELECT 1 FROM dbo."DnevnikPristupaSistemu" z WHERE z."parentID" = p."stkLogID")
    RETURNING dbo."DnevnikPristupaModulima"."stmodLogID" INTO "stmodLogID";
END $$;

CREATE PROCEDURE dbo."DeauthModul"("stmodLogID" int, "stkLogID" int, "logApModID" smallint, INOUT "logoutOK" boolean DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO dbo."DnevnikPristupaModulima" ("stkLogID", "logApModID", "logActID", "vreme", "parentID")
    SELECT m."stkLogID", m."logApModID", 7, LOCALTIMESTAMP, m."stmodLogID" FROM dbo."DnevnikPristupaModulima" m
    WHERE m."stmodLogID" = "DeauthModul"."stmodLogID" AND m."stkLogID" = "DeauthModul"."stkLogID" AND m."logApModID" = "DeauthModul"."logApModID"
      AND m."logActID" = 3 AND NOT EXISTS (SELECT 1 FROM dbo."DnevnikPristupaModulima" z WHERE z."parentID" = m."stmodLogID");
    "logoutOK" := FOUND;
END $$;

-- Document access: opened (4) in an open module, then confirmed (8) or suspended (9).
CREATE PROCEDURE dbo."SELVARO_P_ZavediPristupDokumentuAktivaciju"("stmodLogID" int, "dokID" int, INOUT "dokLogID" int DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO dbo."DnevnikPristupaDokumentima" ("dokID", "stmodLogID", "logActID", "vreme")
    SELECT "SELVARO_P_ZavediPristupDokumentuAktivaciju"."dokID", m."stmodLogID", 4, LOCALTIMESTAMP FROM dbo."DnevnikPristupaModulima" m
    WHERE m."stmodLogID" = "SELVARO_P_ZavediPristupDokumentuAktivaciju"."stmodLogID" AND m."logActID" = 3
      AND NOT EXISTS (SELECT 1 FROM dbo."DnevnikPristupaModulima" z WHERE z."parentID" = m."stmodLogID")
    RETURNING dbo."DnevnikPristupaDokumentima"."dokLogID" INTO "dokLogID";
END $$;

CREATE FUNCTION dbo.zatvori_pristup_dokumentu(p_dokLogID int, p_logActID smallint) RETURNS int LANGUAGE plpgsql AS $$
DECLARE dok int;
BEGIN
    INSERT INTO dbo."DnevnikPristupaDokumentima" ("dokID", "stmodLogID", "logActID", "vreme", "parentID")
    SELECT d."dokID", d."stmodLogID", p_logActID, LOCALTIMESTAMP, d."dokLogID" FROM dbo."DnevnikPristupaDokumentima" d
    WHERE d."dokLogID" = p_dokLogID AND d."logActID" = 4
      AND NOT EXISTS (SELECT 1 FROM dbo."DnevnikPristupaDokumentima" z WHERE z."parentID" = d."dokLogID")
    RETURNING "dokID" INTO dok;
    RETURN dok;
END $$;

CREATE PROCEDURE dbo."SELVARO_P_ZavediPristupDokumentuPotvrdu"("dokLogID" int, INOUT "logoutOK" boolean DEFAULT NULL, INOUT "dokID" int DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    "dokID" := dbo.zatvori_pristup_dokumentu("dokLogID", 8::smallint);
    "logoutOK" := "dokID" IS NOT NULL;
END $$;

CREATE PROCEDURE dbo."SELVARO_P_ZavediPristupDokumentuSuspenziju"("dokLogID" int, INOUT "logoutOK" boolean DEFAULT NULL, INOUT "dokID" int DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    "dokID" := dbo.zatvori_pristup_dokumentu("dokLogID", 9::smallint);
    "logoutOK" := "dokID" IS NOT NULL;
END $$;

-- A line's value changed in an opened document (logFaultID NULL: no fault).
CREATE PROCEDURE dbo."SELVARO_P_ZavediPromenuVrednostiLinije"("dokLogID" int, "logActID" smallint, "redID" int, "vrednost" numeric(18,3),
    "deltavrednost" numeric(18,3), "vrednostTxt" text, "vrednostOBJ" bytea, "logFaultID" smallint, INOUT "redmodLogID" int DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO dbo."DnevnikModifikacijeLinija" ("dokLogID", "logActID", "redID", "vrednost", "deltavrednost", "vrednostTxt", "vrednostOBJ", "logFaultID", "vreme")
    SELECT d."dokLogID", "SELVARO_P_ZavediPromenuVrednostiLinije"."logActID", "redID", "vrednost", "deltavrednost", "vrednostTxt", "vrednostOBJ",
        "logFaultID", LOCALTIMESTAMP FROM dbo."DnevnikPristupaDokumentima" d
    WHERE d."dokLogID" = "SELVARO_P_ZavediPromenuVrednostiLinije"."dokLogID"
    RETURNING dbo."DnevnikModifikacijeLinija"."redmodLogID" INTO "redmodLogID";
END $$;

-- Users: pass is stored as given (the digest AppCredentials makes); a NULL leaves a field as it is.
CREATE PROCEDURE dbo."AddUser"("login" varchar, "pass" varchar, "ime" varchar, INOUT "uID" smallint DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO dbo."Korisnici" ("login", "pass", "ime") VALUES ("AddUser"."login", "AddUser"."pass", "AddUser"."ime")
    RETURNING dbo."Korisnici"."uID" INTO "uID";
END $$;

CREATE PROCEDURE dbo."UserEdit"("newlogin" varchar, "newpass" varchar, "newime" varchar, "uID" int, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE dbo."Korisnici" k SET "login" = coalesce("newlogin", k."login"), "pass" = coalesce("newpass", k."pass"), "ime" = coalesce("newime", k."ime")
    WHERE k."uID" = "UserEdit"."uID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;

-- The stations changed above vthreshold (stnID, smallint), then the number of stations.
CREATE PROCEDURE dbo."SELVARO_P_S_GetChanged_Stanice"("vthreshold" bytea, INOUT ids refcursor DEFAULT NULL, INOUT cnt refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN ids FOR SELECT s."stnID" FROM dbo."Stanice" s WHERE s."version" > "vthreshold" ORDER BY s."stnID";
    OPEN cnt FOR SELECT count(*)::int AS "linecount" FROM dbo."Stanice";
END $$;
