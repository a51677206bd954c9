-- Receipts: the barcode cross-reference of PrijemiACR / PorudzbineACR (SqlClient) and the model.

-- The article and unit of one barcode; an unknown barcode leaves all three outputs NULL.
CREATE PROCEDURE dbo."SELVARO_P_FindBarcode"("barkod" varchar, INOUT "barkodID" int DEFAULT NULL, INOUT "jmID" smallint DEFAULT NULL,
    INOUT "artID" int DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    SELECT b."barkodID", b."jmID", b."artID" INTO "barkodID", "jmID", "artID" FROM dbo."BarKodovi" b
    WHERE b."barkod" = "SELVARO_P_FindBarcode"."barkod" ORDER BY b."barkodID" LIMIT 1;
END $$;

-- Every barcode of one article with its unit.
CREATE PROCEDURE dbo."SELVARO_P_FindBarcodesByArtID"("artID" int, INOUT rs refcursor DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
    OPEN rs FOR SELECT b."barkodID", b."barkod", b."artID", b."jmID" FROM dbo."BarKodovi" b
    WHERE b."artID" = "SELVARO_P_FindBarcodesByArtID"."artID" ORDER BY b."barkodID";
END $$;
