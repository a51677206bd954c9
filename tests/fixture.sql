-- Test data for the tests under tests/ (loaded after db/ by build.sh test; not part of the library).
-- Users: 'magacioner' (password "lozinka1", MD5 digest as AppCredentials makes it) may check (1) and pick (2);
-- 'pikerka' (password "lozinka2") may only pick.
INSERT INTO dbo."Korisnici" ("login", "pass", "ime") VALUES
    ('magacioner', upper(md5('lozinka1')), 'Marko Magacioner'),
    ('pikerka', upper(md5('lozinka2')), 'Petra Pikerka');
INSERT INTO dbo."KorisniciOvlascenja" ("uID", "privID")
SELECT k."uID", p.priv FROM dbo."Korisnici" k, (VALUES (1), (2)) p(priv) WHERE k."login" = 'magacioner'
UNION ALL SELECT k."uID", 2 FROM dbo."Korisnici" k WHERE k."login" = 'pikerka';

-- Issue 15 (terminal service calls): the terminal TERMINAL-15 (type 2) with its tasks on the orders T15-1 (picks; line 2 not
-- released) and T15-2 (baskets), basket K15-2 held by order T15-3; the delivery ISP-T15 (receipts PR-T15-1 and -2 assigned to
-- the terminal for put-away) and ISP-T15-X (not assigned); the counts 'Popis T15' (assigned), '... zatvoren' (closed) and
-- '... slobodan' (not assigned). Articles T15-A1..A3 with one barcode each.
INSERT INTO dbo."Stanice" ("computerName", "nazivStanice", "IDSTN", "sttpID", "aktivna") VALUES
    ('TERMINAL-15', 'Terminal 15', '15151515-1515-1515-1515-151515151515', 2, true);
INSERT INTO dbo."JediniceMere" ("sifraJM") VALUES ('KOM-T15');
INSERT INTO dbo."Artikli" ("artikal", "opis", "bjmID", "faktorp", "adrpolice", "adrpolice2", "kolPoJd")
SELECT v.art, v.opis, jm."jmID", 1, v.adr, v.adr2, 1 FROM dbo."JediniceMere" jm,
    (VALUES ('T15-A1', 'Vijak T15', 'A-01-01', NULL), ('T15-A2', 'Matica T15', 'A-01-02', 'B-01-02'), ('T15-A3', 'Podloška T15', 'A-01-03', NULL)) v(art, opis, adr, adr2)
WHERE jm."sifraJM" = 'KOM-T15';
INSERT INTO dbo."BarKodovi" ("barkod", "artID", "jmID") SELECT '860015' || a."artikal", a."artID", a."bjmID" FROM dbo."Artikli" a WHERE a."artikal" LIKE 'T15-A_';
INSERT INTO dbo."PorudzbineSignalling" ("brojPorudzbine", "tzapoceto", "stID") VALUES ('T15-1', LOCALTIMESTAMP, 1), ('T15-2', LOCALTIMESTAMP, 1), ('T15-3', LOCALTIMESTAMP, 1);
INSERT INTO dbo."PorudzbineHederi" ("pID", "imeKupca", "brojKupca") SELECT s."pID", 'Kupac T15', 'K-T15' FROM dbo."PorudzbineSignalling" s WHERE s."brojPorudzbine" LIKE 'T15-_';
INSERT INTO dbo."PorudzbineRazmena" ("pID", "brReda", "artID", "jmID", "trazeno", "odvojeno", "barkodStanje", "odstampano")
SELECT s."pID", v.red, a."artID", a."bjmID", v.traz, 0, 0, 0 FROM
    (VALUES ('T15-1', 10000, 'T15-A1', 10), ('T15-1', 20000, 'T15-A2', 5), ('T15-2', 10000, 'T15-A1', 8), ('T15-3', 10000, 'T15-A2', 4)) v(br, red, art, traz)
JOIN dbo."PorudzbineSignalling" s ON s."brojPorudzbine" = v.br JOIN dbo."Artikli" a ON a."artikal" = v.art;
INSERT INTO dbo."PorudzbineZadaciLinije" ("paID", "stnID", "pikirano", "tlzapoceta", "zstID")
SELECT r."paID", st."stnID", v.pik, LOCALTIMESTAMP, v.zst FROM
    (VALUES ('T15-1', 10000, 0, 1), ('T15-1', 20000, 0, 0), ('T15-2', 10000, 6, 2), ('T15-3', 10000, 4, 2)) v(br, red, pik, zst)
JOIN dbo."PorudzbineSignalling" s ON s."brojPorudzbine" = v.br JOIN dbo."PorudzbineRazmena" r ON r."pID" = s."pID" AND r."brReda" = v.red
JOIN dbo."Stanice" st ON st."computerName" = 'TERMINAL-15';
INSERT INTO dbo."Korpe" ("barkod", "vreme") VALUES ('K15-1', LOCALTIMESTAMP), ('K15-2', LOCALTIMESTAMP);
INSERT INTO dbo."PorudzbineZadaciLinijeKorpe" ("kpID", "paID", "stnID", "inkol", "outkol", "vreme")
SELECT k."kpID", r."paID", z."stnID", 2, 0, LOCALTIMESTAMP FROM dbo."Korpe" k, dbo."PorudzbineRazmena" r
JOIN dbo."PorudzbineSignalling" s ON s."pID" = r."pID" JOIN dbo."PorudzbineZadaciLinije" z ON z."paID" = r."paID"
WHERE k."barkod" = 'K15-2' AND s."brojPorudzbine" = 'T15-3';
INSERT INTO dbo."PrijemiIsporukeDob" ("brojIsporukeDob", "vreme") VALUES ('ISP-T15', LOCALTIMESTAMP), ('ISP-T15-X', LOCALTIMESTAMP);
INSERT INTO dbo."PrijemiSignalling" ("brojPrijema", "tzapoceto", "stID", "zstID") VALUES
    ('PR-T15-1', LOCALTIMESTAMP, 4, 1), ('PR-T15-2', LOCALTIMESTAMP, 4, 1), ('PR-T15-X', LOCALTIMESTAMP, 4, 1);
INSERT INTO dbo."PrijemiHederi" ("prID", "imeDobavljaca", "brojDobavljaca", "brojIsporukeDob", "priDobID")
SELECT s."prID", 'Dobavljač T15', 'D-T15', d."brojIsporukeDob", d."priDobID" FROM dbo."PrijemiSignalling" s
JOIN dbo."PrijemiIsporukeDob" d ON d."brojIsporukeDob" = CASE WHEN s."brojPrijema" = 'PR-T15-X' THEN 'ISP-T15-X' ELSE 'ISP-T15' END
WHERE s."brojPrijema" LIKE 'PR-T15-_';
INSERT INTO dbo."PrijemiRazmena" ("prID", "brReda", "artID", "jmID", "potrebno", "primljeno", "odstampano")
SELECT s."prID", v.red, a."artID", a."bjmID", v.pot, v.pot, 0 FROM
    (VALUES ('PR-T15-1', 10000, 'T15-A3', 10), ('PR-T15-1', 20000, 'T15-A1', 4), ('PR-T15-2', 10000, 'T15-A3', 6), ('PR-T15-X', 10000, 'T15-A3', 1)) v(br, red, art, pot)
JOIN dbo."PrijemiSignalling" s ON s."brojPrijema" = v.br JOIN dbo."Artikli" a ON a."artikal" = v.art;
INSERT INTO dbo."PrijemiStanice" ("prID", "stnID", "vreme")
SELECT s."prID", st."stnID", LOCALTIMESTAMP FROM dbo."PrijemiSignalling" s, dbo."Stanice" st
WHERE s."brojPrijema" IN ('PR-T15-1', 'PR-T15-2') AND st."computerName" = 'TERMINAL-15';
INSERT INTO dbo."Popisi" ("naziv", "lokacija", "stID", "tzapoceto") VALUES
    ('Popis T15', 'Magacin T15', 1, LOCALTIMESTAMP), ('Popis T15 zatvoren', 'Magacin T15', 4, LOCALTIMESTAMP), ('Popis T15 slobodan', 'Magacin T15', 1, LOCALTIMESTAMP);
INSERT INTO dbo."PopisiStanice" ("popID", "stnID", "dodeljen", "nepAdrese")
SELECT p."popID", st."stnID", LOCALTIMESTAMP, false FROM dbo."Popisi" p, dbo."Stanice" st
WHERE p."naziv" IN ('Popis T15', 'Popis T15 zatvoren') AND st."computerName" = 'TERMINAL-15';
