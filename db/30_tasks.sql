-- Task distribution watching: the order tables ZadaciChangePoller polls. Per table its highest
-- rowversion (8 zero bytes for an empty table, so a baseline always exists) and its row count; then per
-- table the ids of the rows changed above vthreshold and, as a second result set, the same row count.

CREATE PROCEDURE dbo."SELVARO_P_S_PorHedLinZad_getMaxV"("pollPorudzbine" boolean, "pollHederi" boolean, "pollRazmena" boolean,
    "pollZadaciLinije" boolean, INOUT "vPorudzbine" dbo.rowversion DEFAULT NULL, INOUT "vHederi" dbo.rowversion DEFAULT NULL,
    INOUT "vRazmena" dbo.rowversion DEFAULT NULL, INOUT "vZadaciLinije" dbo.rowversion DEFAULT NULL, INOUT "lcPorudzbine" int DEFAULT NULL,
    INOUT "lcHederi" int DEFAULT NULL, INOUT "lcRazmena" int DEFAULT NULL, INOUT "lcZadaciLinije" int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    IF "pollPorudzbine" THEN
        SELECT coalesce(max(t."version"), '\x0000000000000000'::bytea), count(*) INTO "vPorudzbine", "lcPorudzbine" FROM dbo."PorudzbineSignalling" t;
    END IF;
    IF "pollHederi" THEN
        SELECT coalesce(max(t."version"), '\x0000000000000000'::bytea), count(*) INTO "vHederi", "lcHederi" FROM dbo."PorudzbineHederi" t;
    END IF;
    IF "pollRazmena" THEN
        SELECT coalesce(max(t."version"), '\x0000000000000000'::bytea), count(*) INTO "vRazmena", "lcRazmena" FROM dbo."PorudzbineRazmena" t;
    END IF;
    IF "pollZadaciLinije" THEN
        SELECT coalesce(max(t."version"), '\x0000000000000000'::bytea), count(*) INTO "vZadaciLinije", "lcZadaciLinije" FROM dbo."PorudzbineZadaciLinije" t;
    END IF;
END $$;

CREATE PROCEDURE dbo."SELVARO_P_S_GetChanged_Porudzbine"("vthreshold" bytea, INOUT ids refcursor DEFAULT NULL, INOUT cnt refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN ids FOR SELECT t."pID" FROM dbo."PorudzbineSignalling" t WHERE t."version" > "vthreshold" ORDER BY t."pID";
    OPEN cnt FOR SELECT count(*)::int AS "linecount" FROM dbo."PorudzbineSignalling";
END $$;

CREATE PROCEDURE dbo."SELVARO_P_S_GetChanged_PorudzbineHederi"("vthreshold" bytea, INOUT ids refcursor DEFAULT NULL, INOUT cnt refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN ids FOR SELECT t."pID" FROM dbo."PorudzbineHederi" t WHERE t."version" > "vthreshold" ORDER BY t."pID";
    OPEN cnt FOR SELECT count(*)::int AS "linecount" FROM dbo."PorudzbineHederi";
END $$;

CREATE PROCEDURE dbo."SELVARO_P_S_GetChanged_PorudzbineRazmena"("vthreshold" bytea, INOUT ids refcursor DEFAULT NULL, INOUT cnt refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN ids FOR SELECT t."paID" FROM dbo."PorudzbineRazmena" t WHERE t."version" > "vthreshold" ORDER BY t."paID";
    OPEN cnt FOR SELECT count(*)::int AS "linecount" FROM dbo."PorudzbineRazmena";
END $$;

CREATE PROCEDURE dbo."SELVARO_P_S_GetChanged_PorudzbineZadaci"("vthreshold" bytea, INOUT ids refcursor DEFAULT NULL, INOUT cnt refcursor DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    OPEN ids FOR SELECT t."paID" FROM dbo."PorudzbineZadaciLinije" t WHERE t."version" > "vthreshold" ORDER BY t."paID";
    OPEN cnt FOR SELECT count(*)::int AS "linecount" FROM dbo."PorudzbineZadaciLinije";
END $$;
