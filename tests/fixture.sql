-- Test data for the tests under tests/ (loaded after db/ by build.sh test; not part of the library).
-- Users: 'magacioner' (password "lozinka1", MD5 digest as AppCredentials makes it) may check (1) and pick (2);
-- 'pikerka' (password "lozinka2") may only pick.
INSERT INTO dbo."Korisnici" ("login", "pass", "ime") VALUES
    ('magacioner', upper(md5('lozinka1')), 'Marko Magacioner'),
    ('pikerka', upper(md5('lozinka2')), 'Petra Pikerka');
INSERT INTO dbo."KorisniciOvlascenja" ("uID", "privID")
SELECT k."uID", p.priv FROM dbo."Korisnici" k, (VALUES (1), (2)) p(priv) WHERE k."login" = 'magacioner'
UNION ALL SELECT k."uID", 2 FROM dbo."Korisnici" k WHERE k."login" = 'pikerka';

-- Issue 8 (orders): a customer, three articles with barcodes, two orders ('I8-P1' with three lines, 'I8-P2' with two),
-- a task for every line and the baskets 'I8-K1' (P1 line 1), 'I8-K2' (P1 line 2) and 'I8-K3' (both lines of P2; only 2 of
-- line 1's 5 picked into it so far), picked by the terminal 'I8-T1'.
INSERT INTO dbo."Stanice" ("computerName", "nazivStanice", "IDSTN", "sttpID", "aktivna") VALUES ('I8-T1', 'I8-T1', gen_random_uuid(), 2, true);
INSERT INTO dbo."JediniceMere" ("sifraJM") SELECT 'KOM' WHERE NOT EXISTS (SELECT 1 FROM dbo."JediniceMere" WHERE "sifraJM" = 'KOM');
INSERT INTO dbo."Kupci" ("brojKupca", "imeKupca", "lockUpdates") VALUES ('I8-KUP', 'Kupac Osam', false);
INSERT INTO dbo."Artikli" ("artikal", "opis", "bjmID", "faktorp", "adrpolice")
SELECT a.artikal, a.opis, (SELECT min("jmID") FROM dbo."JediniceMere" WHERE "sifraJM" = 'KOM'), a.faktorp, a.adr
FROM (VALUES ('I8-A1', 'Sraf M8', 2.0, 'A-01'), ('I8-A2', 'Matica M8', 1.0, 'A-02'), ('I8-A3', 'Podloska M8', 1.0, 'B-01')) a(artikal, opis, faktorp, adr);
INSERT INTO dbo."BarKodovi" ("barkod", "artID", "jmID")
SELECT '8608' || right(a."artikal", 1), a."artID", a."bjmID" FROM dbo."Artikli" a WHERE a."artikal" IN ('I8-A1', 'I8-A2');
INSERT INTO dbo."PorudzbineSignalling" ("brojPorudzbine", "tzapoceto", "stID") VALUES ('I8-P1', LOCALTIMESTAMP, 1), ('I8-P2', LOCALTIMESTAMP, 1);
INSERT INTO dbo."PorudzbineHederi" ("pID", "imeKupca", "brojKupca")
SELECT s."pID", 'Kupac Osam', 'I8-KUP' FROM dbo."PorudzbineSignalling" s WHERE s."brojPorudzbine" IN ('I8-P1', 'I8-P2');
INSERT INTO dbo."PorudzbineRazmena" ("pID", "brReda", "artID", "jmID", "trazeno", "odvojeno", "barkodStanje", "odstampano")
SELECT s."pID", l.br, a."artID", a."bjmID", l.trazeno, 0, 0, 0
FROM (VALUES ('I8-P1', 1, 'I8-A1', 10), ('I8-P1', 2, 'I8-A2', 4), ('I8-P1', 3, 'I8-A1', 6), ('I8-P2', 1, 'I8-A1', 5), ('I8-P2', 2, 'I8-A3', 3)) l(broj, br, art, trazeno)
JOIN dbo."PorudzbineSignalling" s ON s."brojPorudzbine" = l.broj JOIN dbo."Artikli" a ON a."artikal" = l.art;
INSERT INTO dbo."PorudzbineZadaciLinije" ("paID", "stnID", "pikirano", "tlzapoceta", "zstID")
SELECT r."paID", (SELECT "stnID" FROM dbo."Stanice" WHERE "computerName" = 'I8-T1'), 0, LOCALTIMESTAMP, 2 FROM dbo."PorudzbineRazmena" r JOIN dbo."PorudzbineSignalling" s ON s."pID" = r."pID" WHERE s."brojPorudzbine" LIKE 'I8-P_';
INSERT INTO dbo."Korpe" ("barkod", "vreme") VALUES ('I8-K1', LOCALTIMESTAMP), ('I8-K2', LOCALTIMESTAMP), ('I8-K3', LOCALTIMESTAMP);
INSERT INTO dbo."PorudzbineZadaciLinijeKorpe" ("kpID", "paID", "stnID", "inkol", "outkol", "vreme")
SELECT k."kpID", r."paID", (SELECT "stnID" FROM dbo."Stanice" WHERE "computerName" = 'I8-T1'), v.inkol, 0, LOCALTIMESTAMP
FROM (VALUES ('I8-P1', 1, 'I8-K1', 10), ('I8-P1', 2, 'I8-K2', 4), ('I8-P2', 1, 'I8-K3', 2), ('I8-P2', 2, 'I8-K3', 3)) v(broj, br, korpa, inkol)
JOIN dbo."PorudzbineSignalling" s ON s."brojPorudzbine" = v.broj JOIN dbo."PorudzbineRazmena" r ON r."pID" = s."pID" AND r."brReda" = v.br
JOIN dbo."Korpe" k ON k."barkod" = v.korpa;
