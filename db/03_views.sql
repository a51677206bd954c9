-- SELVARO views (schema dbo). Columns as the classes of the same name have them.

-- one barcode (the first) per article
CREATE VIEW dbo."SELVARO_VW_GrupisaniBarkodovi" AS
SELECT a."artID", b."barkodID", b."barkod", b."jmID"
FROM dbo."Artikli" a
LEFT JOIN dbo."BarKodovi" b ON b."barkodID" = (SELECT min(x."barkodID") FROM dbo."BarKodovi" x WHERE x."artID" = a."artID");

CREATE VIEW dbo."SELVARO_VW_SviBarkodoviArtikli" AS
SELECT b."barkodID", b."jmID", b."barkod", a."artID", a."artikal", a."opis", a."bjmID", a."faktorp", a."dobavljacID",
    a."adrpolice", a."adrpolice2", a."ppodID", a."netoMasa", a."kolPoJd"
FROM dbo."BarKodovi" b
LEFT JOIN dbo."Artikli" a ON a."artID" = b."artID";

CREATE VIEW dbo."SELVARO_VW_DeklZaSveArt" AS
SELECT a."artID", a."artikal", a."opis", a."adrpolice", a."adrpolice2", a."dobavljacID", a."ppodID", pp."ProizvOpis",
    d."naziv" AS "nazivDobavljaca", dr."nazivDrzave", g."barkodID", g."barkod"
FROM dbo."Artikli" a
LEFT JOIN dbo."ProizvodjackiPodaci" pp ON pp."ppodID" = a."ppodID"
LEFT JOIN dbo."Dobavljaci" d ON d."dobavljacID" = a."dobavljacID"
LEFT JOIN dbo."Drzave" dr ON dr."drzavaID" = d."drzavaID"
LEFT JOIN dbo."SELVARO_VW_GrupisaniBarkodovi" g ON g."artID" = a."artID";

CREATE VIEW dbo."SELVARO_VW_PrijemiDeklaracije" AS
SELECT a."artID", a."artikal", a."opis", a."adrpolice", a."adrpolice2", a."dobavljacID", a."ppodID", pp."ProizvOpis",
    d."naziv" AS "nazivDobavljaca", dr."nazivDrzave", b."barkod", dk."dkID", dk."barkodID", dk."praID", dk."kopija",
    dk."timestamp", dk."printed", r."tlastchange", r."tlastprint", a."faktorp"
FROM dbo."PrijemiDeklaracije" dk
JOIN dbo."PrijemiRazmena" r ON r."praID" = dk."praID"
JOIN dbo."Artikli" a ON a."artID" = r."artID"
LEFT JOIN dbo."ProizvodjackiPodaci" pp ON pp."ppodID" = a."ppodID"
LEFT JOIN dbo."Dobavljaci" d ON d."dobavljacID" = a."dobavljacID"
LEFT JOIN dbo."Drzave" dr ON dr."drzavaID" = d."drzavaID"
LEFT JOIN dbo."BarKodovi" b ON b."barkodID" = dk."barkodID";

-- orders
CREATE VIEW dbo."SELVARO_VW_PorudzbineKomplet" AS
SELECT s."brojPorudzbine", s."tzapoceto", s."tpreuzeto", s."stID", h."imeKupca", h."brojKupca", s."pID", h."imepr", h."imepr2",
    h."adresapr", h."adresapr2", h."gradpr", h."pbrojpr", h."datumknj", h."grupaknj", h."trok",
    r."paID", r."brReda", r."artID", r."jmID", r."trazeno", r."odvojeno", r."barkodStanje", r."odstampano",
    a."artikal", a."opis", a."bjmID", a."faktorp", a."dobavljacID", a."adrpolice", a."adrpolice2", a."ppodID", a."netoMasa", a."kolPoJd",
    jm."sifraJM", st."status", d."kod", d."naziv", d."drzavaID", dr."nazivDrzave", dr."kodDrzave", bjm."sifraJM" AS "sifraBJM",
    (r."odvojeno" - r."odstampano")::numeric(18,3) AS "neodstampano", (r."trazeno" - r."odvojeno")::numeric(18,3) AS "nedostaje",
    pp."ProizvKod", pp."ProizvOpis", h."kodJezika", ap."artprID", ap."opis" AS "PrevOpis", ap."opis2" AS "PrevOpis2",
    jmp."jmprID", jmp."sifraJM" AS "PrevJM"
FROM dbo."PorudzbineRazmena" r
JOIN dbo."PorudzbineSignalling" s ON s."pID" = r."pID"
JOIN dbo."Artikli" a ON a."artID" = r."artID"
LEFT JOIN dbo."PorudzbineHederi" h ON h."pID" = r."pID"
LEFT JOIN dbo."Statusi" st ON st."stID" = s."stID"
LEFT JOIN dbo."JediniceMere" jm ON jm."jmID" = r."jmID"
LEFT JOIN dbo."JediniceMere" bjm ON bjm."jmID" = a."bjmID"
LEFT JOIN dbo."Dobavljaci" d ON d."dobavljacID" = a."dobavljacID"
LEFT JOIN dbo."Drzave" dr ON dr."drzavaID" = d."drzavaID"
LEFT JOIN dbo."ProizvodjackiPodaci" pp ON pp."ppodID" = a."ppodID"
LEFT JOIN dbo."KodoviJezika" kj ON kj."kodJezika" = h."kodJezika"
LEFT JOIN dbo."ArtikliPrevodi" ap ON ap."artID" = r."artID" AND ap."kodJID" = kj."kodJID"
LEFT JOIN dbo."JediniceMerePrevodi" jmp ON jmp."jmID" = r."jmID" AND jmp."kodJID" = kj."kodJID";

-- order lines with their tasks; slot, prefiksAdrese and granicnaTezina are filled in by AktivniZadaci
CREATE VIEW dbo."SELVARO_VW_ZadaciKomplet" AS
SELECT NULL::varchar(50) AS "slot", NULL::varchar(20) AS "prefiksAdrese", NULL::numeric(18,3) AS "granicnaTezina",
    ceil(r."trazeno" / nullif(a."faktorp", 0))::int AS "pikova", (r."trazeno" * a."netoMasa")::numeric(18,3) AS "ukMasa",
    z."paID", z."stnID", z."pikirano", z."tlzapoceta", z."tlpromenjena", z."zstID",
    r."pID", r."brReda", r."artID", r."jmID", r."trazeno", r."odvojeno", r."barkodStanje", r."odstampano", r."tlastchange", r."tlastprint",
    s."brojPorudzbine", s."tzapoceto", s."tpreuzeto", s."stID", h."imeKupca", h."brojKupca", h."imepr", h."imepr2",
    h."adresapr", h."adresapr2", h."gradpr", h."pbrojpr", h."datumknj", h."grupaknj", h."trok",
    a."artikal", a."opis", a."bjmID", a."faktorp", a."dobavljacID", a."adrpolice", a."adrpolice2", a."ppodID", a."netoMasa", a."kolPoJd",
    jm."sifraJM", bjm."sifraJM" AS "SifraBJM", zs."statusZadatka", sn."computerName", sn."nazivStanice", sn."sttpID", tt."tipStanice"
FROM dbo."PorudzbineZadaciLinije" z
JOIN dbo."PorudzbineRazmena" r ON r."paID" = z."paID"
JOIN dbo."PorudzbineSignalling" s ON s."pID" = r."pID"
JOIN dbo."Artikli" a ON a."artID" = r."artID"
LEFT JOIN dbo."PorudzbineHederi" h ON h."pID" = r."pID"
LEFT JOIN dbo."JediniceMere" jm ON jm."jmID" = r."jmID"
LEFT JOIN dbo."JediniceMere" bjm ON bjm."jmID" = a."bjmID"
LEFT JOIN dbo."StatusiZadataka" zs ON zs."zstID" = z."zstID"
LEFT JOIN dbo."Stanice" sn ON sn."stnID" = z."stnID"
LEFT JOIN dbo."StaniceTipovi" tt ON tt."sttpID" = sn."sttpID";

-- order lines with their tasks and baskets; uKorpi is what is still in the basket
CREATE VIEW dbo."SELVARO_VW_PorudzbineKorpeLinijeView" AS
SELECT s."pID", s."brojPorudzbine", s."tzapoceto", s."tpreuzeto", s."stID", s."version" AS "PSversion",
    r."paID", r."brReda", r."jmID", r."trazeno", r."odvojeno", r."tlastchange", r."version" AS "PRversion", r."artID",
    z."stnID", z."pikirano", z."tlzapoceta", z."tlpromenjena", z."zstID", z."version" AS "PZversion",
    k."kpID", k."stnID" AS "PLstnID", k."inkol", k."outkol", (k."inkol" - k."outkol")::numeric(18,3) AS "uKorpi", k."vreme",
    k."version" AS "PKversion"
FROM dbo."PorudzbineSignalling" s
JOIN dbo."PorudzbineRazmena" r ON r."pID" = s."pID"
JOIN dbo."PorudzbineZadaciLinije" z ON z."paID" = r."paID"
JOIN dbo."PorudzbineZadaciLinijeKorpe" k ON k."paID" = z."paID";

CREATE VIEW dbo."SELVARO_VW_PorudzbineLocks" AS
SELECT s."pID", s."brojPorudzbine", s."stID", s."version" AS "PSversion", l."uID", l."stnID", l."version" AS "PLversion",
    k."ime" AS "imeKorisnika", sn."nazivStanice", k."version" AS "Kversion", sn."version" AS "Sversion"
FROM dbo."PorudzbineLocks" l
JOIN dbo."PorudzbineSignalling" s ON s."pID" = l."pID"
JOIN dbo."Korisnici" k ON k."uID" = l."uID"
JOIN dbo."Stanice" sn ON sn."stnID" = l."stnID";

-- receipts
CREATE VIEW dbo."SELVARO_VW_PrijemiPrikaz" AS
SELECT r."praID", r."prID", r."brReda", r."artID", r."jmID", r."potrebno", r."primljeno", r."odstampano", r."tlastchange", r."tlastprint",
    a."artikal", a."opis", a."bjmID", a."faktorp", a."dobavljacID", a."adrpolice", a."adrpolice2", a."ppodID", a."netoMasa", a."kolPoJd",
    jm."sifraJM", pp."ProizvKod", pp."ProizvOpis"
FROM dbo."PrijemiRazmena" r
JOIN dbo."Artikli" a ON a."artID" = r."artID"
LEFT JOIN dbo."JediniceMere" jm ON jm."jmID" = r."jmID"
LEFT JOIN dbo."ProizvodjackiPodaci" pp ON pp."ppodID" = a."ppodID";

CREATE VIEW dbo."SELVARO_VW_PrijemiKomplet" AS
SELECT s."prID", s."brojPrijema", s."tzapoceto", s."tpreuzeto", h."imeDobavljaca", h."brojDobavljaca", h."brojIsporukeDob",
    h."datumknj", h."grupaknj", s."stID", st."status", r."praID", r."brReda", r."artID", r."jmID", r."potrebno", r."primljeno",
    r."odstampano", r."tlastchange", r."tlastprint", jm."sifraJM", a."artikal", a."opis", a."bjmID", a."faktorp", a."dobavljacID",
    a."adrpolice", a."adrpolice2", a."netoMasa", a."kolPoJd", bjm."sifraJM" AS "sifraBJM", pp."ProizvKod", pp."ProizvOpis",
    d."kod" AS "kodDobavljaca", d."naziv" AS "nazivDobavljaca", dr."kodDrzave", dr."nazivDrzave", d."drzavaID", a."ppodID",
    (r."potrebno" - r."primljeno")::numeric(18,3) AS "nedostaje", h."priDobID", pd."brojIsporukeDob" AS "pdbrojIsporukeDob"
FROM dbo."PrijemiRazmena" r
JOIN dbo."PrijemiSignalling" s ON s."prID" = r."prID"
JOIN dbo."Artikli" a ON a."artID" = r."artID"
LEFT JOIN dbo."PrijemiHederi" h ON h."prID" = r."prID"
LEFT JOIN dbo."PrijemiIsporukeDob" pd ON pd."priDobID" = h."priDobID"
LEFT JOIN dbo."Statusi" st ON st."stID" = s."stID"
LEFT JOIN dbo."JediniceMere" jm ON jm."jmID" = r."jmID"
LEFT JOIN dbo."JediniceMere" bjm ON bjm."jmID" = a."bjmID"
LEFT JOIN dbo."ProizvodjackiPodaci" pp ON pp."ppodID" = a."ppodID"
LEFT JOIN dbo."Dobavljaci" d ON d."dobavljacID" = a."dobavljacID"
LEFT JOIN dbo."Drzave" dr ON dr."drzavaID" = d."drzavaID";

-- put-away: a receipt line once per put-away entry (pzl_ columns NULL without one)
CREATE VIEW dbo."SELVARO_VW_Ulaganja" AS
SELECT r."praID", r."brReda", r."potrebno", r."primljeno", r."odstampano", r."tlastchange", s."prID", s."brojPrijema", s."stID", s."zstID",
    h."brojDobavljaca", h."datumknj", h."grupaknj", h."imeDobavljaca", pd."priDobID", pd."brojIsporukeDob",
    a."artID", a."artikal", a."opis", a."faktorp", a."kolPoJd", jm."jmID", jm."sifraJM",
    z."przaID" AS "pzl_przaID", z."kolicina" AS "pzl_kolicina", z."adrpolice" AS "pzl_adresa"
FROM dbo."PrijemiRazmena" r
JOIN dbo."PrijemiSignalling" s ON s."prID" = r."prID"
JOIN dbo."PrijemiHederi" h ON h."prID" = r."prID"
JOIN dbo."PrijemiIsporukeDob" pd ON pd."priDobID" = h."priDobID"
JOIN dbo."Artikli" a ON a."artID" = r."artID"
LEFT JOIN dbo."JediniceMere" jm ON jm."jmID" = r."jmID"
LEFT JOIN dbo."PrijemiZadaciLinije" z ON z."praID" = r."praID";

-- the same with the change logged for each put-away entry (redID = przaID, module ULAGANJE = 4), its user and station
CREATE VIEW dbo."SELVARO_VW_Ulaganja_DML" AS
SELECT u.*, dml."redmodLogID" AS "dml_redmodLogID", dml."vrednost" AS "dml_vrednost", dml."deltavrednost" AS "dml_deltavrednost",
    dml."vreme" AS "dml_vreme", dml."redID" AS "dml_redID", dpd."dokID" AS "dpd_dokID", k."uID", k."login", k."ime",
    sn."stnID", sn."nazivStanice"
FROM dbo."SELVARO_VW_Ulaganja" u
LEFT JOIN (dbo."DnevnikModifikacijeLinija" dml
    JOIN dbo."DnevnikPristupaDokumentima" dpd ON dpd."dokLogID" = dml."dokLogID"
    JOIN dbo."DnevnikPristupaModulima" dpm ON dpm."stmodLogID" = dpd."stmodLogID" AND dpm."logApModID" = 4
    JOIN dbo."DnevnikPristupaSistemu" dps ON dps."stkLogID" = dpm."stkLogID"
    JOIN dbo."Korisnici" k ON k."uID" = dps."uID"
    JOIN dbo."DnevnikAktivacijeStanica" das ON das."stnACTlogID" = dps."stnACTlogID"
    JOIN dbo."Stanice" sn ON sn."stnID" = das."stnID") ON dml."redID" = u."pzl_przaID";

-- stations with the receipts assigned to them and their put-away entries there (receipt columns NULL for an idle station)
CREATE VIEW dbo."SELVARO_VW_Stanice_Prijemi" AS
SELECT sn."IDSTN", sn."computerName", sn."nazivStanice", sn."stnID", sn."sttpID", sn."version" AS "Sversion",
    ps."prID", ps."vreme", ps."version" AS "PSverstion", r."artID", z."przaID", z."version" AS "PZversion",
    h."brojIsporukeDob", h."version" AS "PHversion", h."priDobID"
FROM dbo."Stanice" sn
LEFT JOIN dbo."PrijemiStanice" ps ON ps."stnID" = sn."stnID"
LEFT JOIN dbo."PrijemiHederi" h ON h."prID" = ps."prID"
LEFT JOIN (dbo."PrijemiZadaciLinije" z JOIN dbo."PrijemiRazmena" r ON r."praID" = z."praID")
    ON r."prID" = ps."prID" AND z."stnID" = sn."stnID";

-- stations with the counts assigned to them and their count lines there (count columns NULL for an idle station)
CREATE VIEW dbo."SELVARO_VW_Stanice_Popisi" AS
SELECT sn."IDSTN", sn."computerName", sn."nazivStanice", sn."stnID", sn."sttpID", sn."version" AS "Sversion",
    ps."popID", ps."dodeljen", ps."version" AS "PSverstion", z."artID", z."zstID", z."version" AS "PZversion", ps."nepAdrese"
FROM dbo."Stanice" sn
LEFT JOIN dbo."PopisiStanice" ps ON ps."stnID" = sn."stnID"
LEFT JOIN dbo."PopisiLinijeZadaci" z ON z."popID" = ps."popID" AND z."stnID" = sn."stnID";

-- pallets
CREATE VIEW dbo."SELVARO_VW_Palete" AS
SELECT p."plID", p."priDobID", p."loadNumber", p."palletReference", p."version", pa."plArtID", pa."plID" AS "P_version",
    pa."artID", pa."potrebno", pa."vreme", pa."version" AS "PA_version"
FROM dbo."Palete" p
JOIN dbo."PaleteArtikli" pa ON pa."plID" = p."plID";

CREATE VIEW dbo."SELVARO_VW_PaleteKolicine" AS
SELECT p."plID",
    (SELECT sum(pa."potrebno") FROM dbo."PaleteArtikli" pa WHERE pa."plID" = p."plID")::numeric(18,3) AS "primljeno",
    (SELECT sum(sk."skinuto") FROM dbo."PaleteSkidanja" sk JOIN dbo."PaleteArtikli" pa ON pa."plArtID" = sk."plArtID"
     WHERE pa."plID" = p."plID")::numeric(18,3) AS "skinuto"
FROM dbo."Palete" p;

CREATE VIEW dbo."SELVARO_VW_PaleteKomplet" AS
SELECT p."plID", p."priDobID", p."loadNumber", p."palletReference", pa."plArtID", pa."artID", pa."potrebno", pa."vreme",
    sk."skinuto"::numeric(18,3) AS "skinuto", sk."minVremeODV"::dbo.datetime AS "minVremeODV",
    sk."maxVremeODV"::dbo.datetime AS "maxVremeODV", p."version" AS "PT_version",
    pa."version" AS "PA_version", sk."PS_version"::dbo.rowversion AS "PS_version"
FROM dbo."Palete" p
JOIN dbo."PaleteArtikli" pa ON pa."plID" = p."plID"
LEFT JOIN (SELECT "plArtID", sum("skinuto") AS "skinuto", min("vremeSkidanja") AS "minVremeODV",
        max("vremeSkidanja") AS "maxVremeODV", max("version") AS "PS_version"
    FROM dbo."PaleteSkidanja" GROUP BY "plArtID") sk ON sk."plArtID" = pa."plArtID";

-- the logs, each with the logs above it (station activation > system access > module > document > line change)
CREATE VIEW dbo."SELVARO_VW_DnevnikPristupaSistemu" AS
SELECT dps."stkLogID" AS "dps_stkLogID", dps."uID" AS "dps_uID", dps."privID" AS "dps_privID", dps."stnACTlogID" AS "dps_stnACTlogID",
    dps."logActID" AS "dps_logActID", dps."vreme" AS "dps_vreme", dps."version" AS "dps_version", dps."parentID" AS "dps_parentID",
    das."stnACTlogID" AS "das_stnACTlogID", das."stnID" AS "das_stnID", das."sttpID" AS "das_sttpID", das."logActID" AS "das_logActID",
    das."vreme" AS "das_vreme", das."version" AS "das_version", das."parentID" AS "das_parentID",
    sn."stnID", sn."computerName", sn."nazivStanice", sn."IDSTN", sn."sttpID", sn."aktivna", sn."version",
    k."uID", k."login", k."pass", k."ime", k."version" AS "kor_version"
FROM dbo."DnevnikPristupaSistemu" dps
JOIN dbo."DnevnikAktivacijeStanica" das ON das."stnACTlogID" = dps."stnACTlogID"
JOIN dbo."Stanice" sn ON sn."stnID" = das."stnID"
JOIN dbo."Korisnici" k ON k."uID" = dps."uID";

CREATE VIEW dbo."SELVARO_VW_DnevnikPristupaModulima" AS
SELECT dpm."stmodLogID" AS "dpm_stmodLogID", dpm."stkLogID" AS "dpm_stkLogID", dpm."logApModID" AS "dpm_logApModID",
    dpm."logActID" AS "dpm_logActID", dpm."vreme" AS "dpm_vreme", dpm."version" AS "dpm_version", dpm."parentID" AS "dpm_parentID", v.*
FROM dbo."DnevnikPristupaModulima" dpm
JOIN dbo."SELVARO_VW_DnevnikPristupaSistemu" v ON v."dps_stkLogID" = dpm."stkLogID";

CREATE VIEW dbo."SELVARO_VW_DnevnikPristupaDokumentima" AS
SELECT dpd."dokID" AS "dpd_dokID", dpd."dokLogID" AS "dpd_dokLogID", dpd."logActID" AS "dpd_logActID", dpd."parentID" AS "dpd_parentID",
    dpd."stmodLogID" AS "dpd_stmodLogID", dpd."version" AS "dpd_version", dpd."vreme" AS "dpd_vreme", v.*
FROM dbo."DnevnikPristupaDokumentima" dpd
JOIN dbo."SELVARO_VW_DnevnikPristupaModulima" v ON v."dpm_stmodLogID" = dpd."stmodLogID";

CREATE VIEW dbo."SELVARO_VW_DnevnikModifikacijeLinija" AS
SELECT dml."redmodLogID" AS "dml_redmodLogID", dml."logActID" AS "dml_logActID", dml."redID" AS "dml_redID",
    dml."vrednost" AS "dml_vrednost", dml."deltavrednost" AS "das_deltavrednost", dml."vreme" AS "dml_vreme", dml."version" AS "dml_version",
    v."dpd_dokLogID", v."dpd_dokID", v."dpd_logActID", v."dpd_vreme", v."dpd_version", v."dpd_parentID",
    v."dpm_stmodLogID", v."dpm_logApModID", v."dpm_logActID", v."dpm_vreme", v."dpm_version", v."dpm_parentID",
    v."dps_stkLogID", v."dps_uID", v."dps_privID", v."dps_logActID", v."dps_vreme", v."dps_version", v."dps_parentID",
    v."das_stnACTlogID", v."das_stnID", v."das_sttpID", v."das_logActID", v."das_vreme", v."das_version", v."das_parentID"
FROM dbo."DnevnikModifikacijeLinija" dml
JOIN dbo."SELVARO_VW_DnevnikPristupaDokumentima" v ON v."dpd_dokLogID" = dml."dokLogID";

-- SELVARO's orders and receipts under the ERP's (Dynamics NAV) field names, for the ERP to read back
CREATE VIEW dbo."vNAV_PorudzbineHederi" AS
SELECT s."pID", s."brojPorudzbine" AS "No_", h."imeKupca" AS "Sell_to_Name", h."brojKupca" AS "Sell_to_Customer_No_",
    h."imepr" AS "Ship_to_Name", h."adresapr" AS "Ship_to_Address", h."imepr2" AS "Ship_to_Name_2", h."adresapr2" AS "Ship_to_Address_2",
    h."gradpr" AS "Ship_to_City", h."pbrojpr" AS "Ship_to_Post_Code", h."datumknj" AS "Posting_Date",
    h."grupaknj" AS "Customer_Posting_Group", h."trok" AS "T_Delivery_Period"
FROM dbo."PorudzbineSignalling" s
JOIN dbo."PorudzbineHederi" h ON h."pID" = s."pID";

CREATE VIEW dbo."vNAV_PorudzbineStatusi" AS
SELECT s."pID", s."brojPorudzbine" AS "No_", h."imeKupca" AS "Sell_to_Name", h."brojKupca" AS "Sell_to_Customer_No_",
    h."imepr" AS "Ship_to_Name", h."adresapr" AS "Ship_to_Address", h."imepr2" AS "Ship_to_Name_2", h."adresapr2" AS "Ship_to_Address_2",
    h."gradpr" AS "Ship_to_City", h."pbrojpr" AS "Ship_to_Post_Code", h."datumknj" AS "Posting_Date",
    h."grupaknj" AS "Customer_Posting_Group", h."trok" AS "T_Delivery_Period",
    s."tzapoceto" AS "Time_Started", s."tpreuzeto" AS "Time_Complete", s."stID" AS "Status_ID", st."status"
FROM dbo."PorudzbineSignalling" s
LEFT JOIN dbo."PorudzbineHederi" h ON h."pID" = s."pID"
LEFT JOIN dbo."Statusi" st ON st."stID" = s."stID";

CREATE VIEW dbo."vNAV_PorudzbineLinije" AS
SELECT r."paID", r."pID", s."brojPorudzbine" AS "oNo_", r."brReda" AS "Line_No_", a."artikal" AS "No_", jm."sifraJM",
    r."trazeno" AS "Qty__to_Ship", r."odvojeno" AS "Shipped_Qty", s."tzapoceto" AS "Time_Started", s."tpreuzeto" AS "Time_Complete",
    s."stID" AS "StatusID", st."status"
FROM dbo."PorudzbineRazmena" r
JOIN dbo."PorudzbineSignalling" s ON s."pID" = r."pID"
JOIN dbo."Artikli" a ON a."artID" = r."artID"
LEFT JOIN dbo."JediniceMere" jm ON jm."jmID" = r."jmID"
LEFT JOIN dbo."Statusi" st ON st."stID" = s."stID";

CREATE VIEW dbo."vNAV_PrijemHederi" AS
SELECT s."prID", s."brojPrijema" AS "No_", h."imeDobavljaca" AS "Buy_from_Vendor_Name", h."brojDobavljaca" AS "Buy_from_Vendor_No_",
    h."brojIsporukeDob" AS "Vendor_Shipment_No_", h."datumknj" AS "Posting_Date", h."grupaknj" AS "Vendor_Posting_Group"
FROM dbo."PrijemiSignalling" s
JOIN dbo."PrijemiHederi" h ON h."prID" = s."prID";

CREATE VIEW dbo."vNAV_PrijemiStatusi" AS
SELECT s."prID", s."brojPrijema" AS "No_", h."imeDobavljaca" AS "Buy_from_Vendor_Name", h."brojDobavljaca" AS "Buy_from_Vendor_No_",
    h."datumknj" AS "Posting_Date", h."grupaknj" AS "Vendor_Posting_Group",
    s."tzapoceto" AS "Time_Started", s."tpreuzeto" AS "Time_Complete", s."stID" AS "Status_ID", st."status"
FROM dbo."PrijemiSignalling" s
LEFT JOIN dbo."PrijemiHederi" h ON h."prID" = s."prID"
LEFT JOIN dbo."Statusi" st ON st."stID" = s."stID";

CREATE VIEW dbo."vNAV_PrijemiLinije" AS
SELECT r."praID", r."prID", s."brojPrijema" AS "oNo_", r."brReda" AS "Line_No_", a."artikal" AS "No_", jm."sifraJM",
    r."potrebno" AS "Qty__to_Receive", r."primljeno" AS "Received_Qty", s."tzapoceto" AS "Time_Started", s."tpreuzeto" AS "Time_Complete",
    s."stID" AS "StatusID", st."status"
FROM dbo."PrijemiRazmena" r
JOIN dbo."PrijemiSignalling" s ON s."prID" = r."prID"
JOIN dbo."Artikli" a ON a."artID" = r."artID"
LEFT JOIN dbo."JediniceMere" jm ON jm."jmID" = r."jmID"
LEFT JOIN dbo."Statusi" st ON st."stID" = s."stID";

-- item numbers SELVARO has from the ERP (T: the table naming them) with no article of that number
CREATE VIEW dbo."vNedostajuciArtikli" AS
SELECT i."No_" AS "art", 'Items_Integration'::varchar(50) AS "T", count(*)::int AS "cnt"
FROM dbo."Items_Integration" i
WHERE NOT EXISTS (SELECT 1 FROM dbo."Artikli" a WHERE a."artikal" = i."No_")
GROUP BY i."No_"
UNION ALL
SELECT m."no", 'MaticniPodaciSignalling'::varchar(50), count(*)::int
FROM dbo."MaticniPodaciSignalling" m
WHERE m."no" IS NOT NULL AND NOT EXISTS (SELECT 1 FROM dbo."Artikli" a WHERE a."artikal" = m."no")
GROUP BY m."no";
