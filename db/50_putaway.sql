-- Put-away change watching (UlaganjeChangePoller): the max row version and row count of the receipts
-- (PrijemiSignalling), their headers, their stations, their put-away lines (PrijemiZadaciLinije) and the stations,
-- and the rows changed above a threshold with the row count after them. A NULL threshold (no row seen yet)
-- reports every row.

-- Baseline: only the polled tables are read (headers together with the receipts); the others stay NULL.
CREATE PROCEDURE dbo."SELVARO_P_S_PriPriSPrilStn_getMaxV"("pollPrijemi" boolean, "pollPrijemiStanice" boolean,
    "pollLinijePrijema" boolean, "pollStanice" boolean,
    INOUT "vPrijemi" bytea DEFAULT NULL, INOUT "vPrijemiHederi" bytea DEFAULT NULL, INOUT "vPrijemiStanice" bytea DEFAULT NULL,
    INOUT "vLinijePrijema" bytea DEFAULT NULL, INOUT "vStanice" bytea DEFAULT NULL,
    INOUT "lcPrijemi" int DEFAULT NULL, INOUT "lcPrijemiHederi" int DEFAULT NULL, INOUT "lcPrijemiStanice" int DEFAULT NULL,
    INOUT "lcLinijePrijema" int DEFAULT NULL, INOUT "lcStanice" int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    IF "pollPrijemi" THEN
        SELECT max(p."version"), count(*) INTO "vPrijemi", "lcPrijemi" FROM dbo."PrijemiSignalling" p;
        SELECT max(h."version"), count(*) INTO "vPrijemiHederi", "lcPrijemiHederi" FROM dbo."PrijemiHederi" h;
    END IF;
    IF "pollPrijemiStanice" THEN
        SELECT max(s."version"), count(*) INTO "vPrijemiStanice", "lcPrijemiStanice" FROM dbo."PrijemiStanice" s;
    END IF;
    IF "pollLinijePrijema" THEN
        SELECT max(z."version"), count(*) INTO "vLinijePrijema", "lcLinijePrijema" FROM dbo."PrijemiZadaciLinije" z;
    END IF;
    IF "pollStanice" THEN
        SELECT max(s."version"), count(*) INTO "vStanice", "lcStanice" FROM dbo."Stanice" s;
    END IF;
END $$;

-- Receipts changed above vthreshold (prID, the delivery number of their header), then the number of receipts.
CREATE PROCEDURE dbo."SELVARO_P_S_GetChanged_Prijemi"("vthreshold" bytea DEFAULT NULL, INOUT ids refcursor DEFAULT NULL,
    INOUT cnt refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN ids FOR SELECT p."prID", h."brojIsporukeDob" FROM dbo."PrijemiSignalling" p
        JOIN dbo."PrijemiHederi" h ON h."prID" = p."prID"
        WHERE "vthreshold" IS NULL OR p."version" > "vthreshold" ORDER BY p."prID";
    OPEN cnt FOR SELECT count(*)::int AS "linecount" FROM dbo."PrijemiSignalling";
END $$;

-- Receipt headers changed above vthreshold (prID, brojIsporukeDob), then the number of headers.
CREATE PROCEDURE dbo."SELVARO_P_S_GetChanged_PrijemiHederi"("vthreshold" bytea DEFAULT NULL, INOUT ids refcursor DEFAULT NULL,
    INOUT cnt refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN ids FOR SELECT h."prID", h."brojIsporukeDob" FROM dbo."PrijemiHederi" h
        WHERE "vthreshold" IS NULL OR h."version" > "vthreshold" ORDER BY h."prID";
    OPEN cnt FOR SELECT count(*)::int AS "linecount" FROM dbo."PrijemiHederi";
END $$;

-- Receipt-station links changed above vthreshold (prID, stnID), then the number of links.
CREATE PROCEDURE dbo."SELVARO_P_S_GetChanged_PrijemiStanice"("vthreshold" bytea DEFAULT NULL, INOUT ids refcursor DEFAULT NULL,
    INOUT cnt refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN ids FOR SELECT s."prID", s."stnID" FROM dbo."PrijemiStanice" s
        WHERE "vthreshold" IS NULL OR s."version" > "vthreshold" ORDER BY s."prID", s."stnID";
    OPEN cnt FOR SELECT count(*)::int AS "linecount" FROM dbo."PrijemiStanice";
END $$;

-- Receipt lines (praID) whose put-away entries changed above vthreshold, then the number of put-away entries.
CREATE PROCEDURE dbo."SELVARO_P_S_GetChanged_PrijemiZadaciLinije"("vthreshold" bytea DEFAULT NULL, INOUT ids refcursor DEFAULT NULL,
    INOUT cnt refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN ids FOR SELECT DISTINCT z."praID" FROM dbo."PrijemiZadaciLinije" z
        WHERE "vthreshold" IS NULL OR z."version" > "vthreshold" ORDER BY z."praID";
    OPEN cnt FOR SELECT count(*)::int AS "linecount" FROM dbo."PrijemiZadaciLinije";
END $$;
