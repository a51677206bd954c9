-- Test data for the tests under tests/ (loaded after db/ by build.sh test; not part of the library).
-- Users: 'magacioner' (password "lozinka1", MD5 digest as AppCredentials makes it) may check (1) and pick (2);
-- 'pikerka' (password "lozinka2") may only pick.
INSERT INTO dbo."Korisnici" ("login", "pass", "ime") VALUES
    ('magacioner', upper(md5('lozinka1')), 'Marko Magacioner'),
    ('pikerka', upper(md5('lozinka2')), 'Petra Pikerka');
INSERT INTO dbo."KorisniciOvlascenja" ("uID", "privID")
SELECT k."uID", p.priv FROM dbo."Korisnici" k, (VALUES (1), (2)) p(priv) WHERE k."login" = 'magacioner'
UNION ALL SELECT k."uID", 2 FROM dbo."Korisnici" k WHERE k."login" = 'pikerka';

-- Issue 11 (put-away): two mobile terminals; supplier deliveries ISP-U1 (receipts PR-U1, PR-U2) and ISP-U2
-- (PR-U3, PR-U4), received (stID 4) and not yet put away (zstID NULL); PR-U1 line 1 put away in two places at Terminal U1,
-- its line 2 and PR-U3's line at Terminal U2; PR-U1 assigned to Terminal U1.
INSERT INTO dbo."JediniceMere" ("sifraJM") VALUES ('UL-KOM');
INSERT INTO dbo."Artikli" ("artikal", "opis", "bjmID", "faktorp", "adrpolice", "adrpolice2")
SELECT a.artikal, a.opis, j."jmID", 1, a.adr1, a.adr2 FROM dbo."JediniceMere" j,
    (VALUES ('UL-A1', 'Vijak M6', 'A-01-01', 'A-01-02'), ('UL-A2', 'Matica M6', 'B-02-01', NULL)) a(artikal, opis, adr1, adr2)
WHERE j."sifraJM" = 'UL-KOM';
INSERT INTO dbo."Stanice" ("computerName", "nazivStanice", "IDSTN", "sttpID", "aktivna") VALUES
    ('UL-T1', 'Terminal U1', gen_random_uuid(), 2, true), ('UL-T2', 'Terminal U2', gen_random_uuid(), 2, true);
INSERT INTO dbo."PrijemiIsporukeDob" ("brojIsporukeDob", "vreme") VALUES ('ISP-U1', '2026-01-10 08:00'), ('ISP-U2', '2026-01-11 08:00');
INSERT INTO dbo."PrijemiSignalling" ("brojPrijema", "tzapoceto", "stID") VALUES
    ('PR-U1', '2026-01-10 09:00', 4), ('PR-U2', '2026-01-10 09:30', 4), ('PR-U3', '2026-01-11 09:00', 4), ('PR-U4', '2026-01-11 09:10', 4);
INSERT INTO dbo."PrijemiHederi" ("prID", "imeDobavljaca", "brojDobavljaca", "brojIsporukeDob", "priDobID")
SELECT s."prID", 'Dobavljač U', 'DOB-U', d."brojIsporukeDob", d."priDobID" FROM dbo."PrijemiSignalling" s
JOIN (VALUES ('PR-U1', 'ISP-U1'), ('PR-U2', 'ISP-U1'), ('PR-U3', 'ISP-U2'), ('PR-U4', 'ISP-U2')) v(pr, isp) ON v.pr = s."brojPrijema"
JOIN dbo."PrijemiIsporukeDob" d ON d."brojIsporukeDob" = v.isp;
INSERT INTO dbo."PrijemiRazmena" ("prID", "brReda", "artID", "jmID", "potrebno", "primljeno", "odstampano")
SELECT s."prID", v.red, a."artID", a."bjmID", v.kol, v.kol, 0 FROM (VALUES ('PR-U1', 1, 'UL-A1', 10), ('PR-U1', 2, 'UL-A2', 5),
    ('PR-U2', 1, 'UL-A1', 3), ('PR-U3', 1, 'UL-A2', 8), ('PR-U4', 1, 'UL-A1', 2)) v(pr, red, art, kol)
JOIN dbo."PrijemiSignalling" s ON s."brojPrijema" = v.pr JOIN dbo."Artikli" a ON a."artikal" = v.art;
INSERT INTO dbo."PrijemiZadaciLinije" ("praID", "stnID", "kolicina", "adrpolice", "vreme")
SELECT r."praID", st."stnID", v.kol, v.adr, v.vreme::timestamp FROM (VALUES ('PR-U1', 1, 'Terminal U1', 6, 'A-01-01', '2026-01-10 10:00'),
    ('PR-U1', 1, 'Terminal U1', 4, 'C-09-09', '2026-01-10 10:05'), ('PR-U1', 2, 'Terminal U2', 5, 'B-02-01', '2026-01-10 10:10'),
    ('PR-U3', 1, 'Terminal U2', 8, 'B-02-01', '2026-01-11 10:00')) v(pr, red, stn, kol, adr, vreme)
JOIN dbo."PrijemiSignalling" s ON s."brojPrijema" = v.pr JOIN dbo."PrijemiRazmena" r ON r."prID" = s."prID" AND r."brReda" = v.red
JOIN dbo."Stanice" st ON st."nazivStanice" = v.stn;
INSERT INTO dbo."PrijemiStanice" ("prID", "stnID", "vreme")
SELECT s."prID", st."stnID", '2026-01-10 09:45' FROM dbo."PrijemiSignalling" s, dbo."Stanice" st
WHERE s."brojPrijema" = 'PR-U1' AND st."nazivStanice" = 'Terminal U1';
