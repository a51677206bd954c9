-- Orders: separation, picking progress, baskets and locks, and SELVARO_P_Porudzbine_ResetKolicina.
-- A basket row (PorudzbineZadaciLinijeKorpe) holds what a picker put in (inkol) and what separation took out (outkol).

-- All baskets of an order's lines are released, while the module session that asks is open.
CREATE PROCEDURE dbo."SELVARO_P_RazveziKorpeBypID"("pID" int, "stmodLogID" int, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM dbo."PorudzbineZadaciLinijeKorpe" k USING dbo."PorudzbineRazmena" r
    WHERE r."paID" = k."paID" AND r."pID" = "SELVARO_P_RazveziKorpeBypID"."pID"
      AND EXISTS (SELECT 1 FROM dbo."DnevnikPristupaModulima" m WHERE m."stmodLogID" = "SELVARO_P_RazveziKorpeBypID"."stmodLogID" AND m."logActID" = 3
                    AND NOT EXISTS (SELECT 1 FROM dbo."DnevnikPristupaModulima" z WHERE z."parentID" = m."stmodLogID"));
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;

-- A basket's quantity changed for an order line, chained to the line's log entry (redmodLogID).
CREATE PROCEDURE dbo."SELVARO_P_ZavediPromenuKorpeKolicine"("redmodLogID" int, "paID" int, "kpID" smallint, "logActID" smallint,
    "logFaultID" smallint, "kolicina" numeric(18,3), "deltakolicina" numeric(18,3), INOUT "korpaLogID" int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO dbo."DnevnikKorpi" ("redmodLogID", "paID", "kpID", "logActID", "logFaultID", "kolicina", "deltakolicina", "vreme")
    VALUES ("redmodLogID", "paID", "kpID", "logActID", "logFaultID", "kolicina", "deltakolicina", LOCALTIMESTAMP)
    RETURNING dbo."DnevnikKorpi"."korpaLogID" INTO "korpaLogID";
END $$;

-- The picked quantities of the orders' lines changed after minV (all of them without minV), oldest first.
CREATE PROCEDURE dbo."SELVARO_P_GetPikiraneVrednosti"("pIDs" int[], "minV" bytea DEFAULT NULL, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT z."paID", z."pikirano", z."version" AS "verzija"
    FROM dbo."PorudzbineZadaciLinije" z JOIN dbo."PorudzbineRazmena" r ON r."paID" = z."paID"
    WHERE r."pID" = ANY("pIDs") AND ("minV" IS NULL OR z."version" > "minV")
    ORDER BY z."version";
END $$;

-- The basket rows of the orders (all orders without pIDs): their number and highest version, as
-- PorudzbineKorpeTreking.loadListe keeps them from SELVARO_VW_PorudzbineKorpeLinijeView.
CREATE PROCEDURE dbo."SELVARO_P_GetKorpeVersion"("pIDs" int[] DEFAULT NULL, INOUT "PLineCount" int DEFAULT NULL,
    INOUT "PKversion" dbo.rowversion DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    SELECT count(*), max(v."PKversion") INTO "PLineCount", "PKversion" FROM dbo."SELVARO_VW_PorudzbineKorpeLinijeView" v
    WHERE "pIDs" IS NULL OR v."pID" = ANY("pIDs");
END $$;

-- The basket rows of one order line: their number and lowest version, as AktivnePorudzbine compares
-- them with the lowest version of the rows it holds.
CREATE PROCEDURE dbo."SELVARO_P_GetKorpeVersionByPaID"("paID" int, INOUT "PLineCount" int DEFAULT NULL,
    INOUT "PKversion" dbo.rowversion DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    SELECT count(*), min(k."version") INTO "PLineCount", "PKversion" FROM dbo."PorudzbineZadaciLinijeKorpe" k
    WHERE k."paID" = "SELVARO_P_GetKorpeVersionByPaID"."paID";
END $$;

CREATE PROCEDURE dbo."SELVARO_P_GetPorudzbineZadatkeLinijeKorpeByPaID"("paID" int, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT k."kpID", k."paID", k."stnID", k."inkol", k."outkol", k."vreme", k."version"
    FROM dbo."PorudzbineZadaciLinijeKorpe" k WHERE k."paID" = "SELVARO_P_GetPorudzbineZadatkeLinijeKorpeByPaID"."paID" ORDER BY k."kpID";
END $$;

-- The highest versions of the locks and of the orders, users and stations they join (SELVARO_VW_PorudzbineLocks).
CREATE PROCEDURE dbo."SELVARO_P_GetPorudzbineLockVersion"(INOUT "PLversion" dbo.rowversion DEFAULT NULL, INOUT "PSversion" dbo.rowversion DEFAULT NULL,
    INOUT "Kversion" dbo.rowversion DEFAULT NULL, INOUT "Sversion" dbo.rowversion DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    SELECT max(l."PLversion"), max(l."PSversion"), max(l."Kversion"), max(l."Sversion")
    INTO "PLversion", "PSversion", "Kversion", "Sversion" FROM dbo."SELVARO_VW_PorudzbineLocks" l;
END $$;

-- Separated and printed quantities of an order's lines back to zero; each line's change is logged
-- in the opened document (dokLogID) as AktivnePorudzbine.resetKolicina logs it.
CREATE PROCEDURE dbo."SELVARO_P_Porudzbine_ResetKolicina"("pID" int, "dokLogID" int, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO dbo."DnevnikModifikacijeLinija" ("dokLogID", "logActID", "redID", "vrednost", "deltavrednost", "vreme")
    SELECT d."dokLogID", 10, r."paID", 0, -r."odvojeno", LOCALTIMESTAMP
    FROM dbo."PorudzbineRazmena" r JOIN dbo."DnevnikPristupaDokumentima" d ON d."dokLogID" = "SELVARO_P_Porudzbine_ResetKolicina"."dokLogID"
    WHERE r."pID" = "SELVARO_P_Porudzbine_ResetKolicina"."pID";
    UPDATE dbo."PorudzbineRazmena" r SET "odvojeno" = 0, "odstampano" = 0, "tlastchange" = LOCALTIMESTAMP
    WHERE r."pID" = "SELVARO_P_Porudzbine_ResetKolicina"."pID";
    GET DIAGNOSTICS _rows = ROW_COUNT;
END $$;
