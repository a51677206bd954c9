-- Test data for the tests under tests/ (loaded after db/ by build.sh test; not part of the library).
-- Users: 'magacioner' (password "lozinka1", MD5 digest as AppCredentials makes it) may check (1) and pick (2);
-- 'pikerka' (password "lozinka2") may only pick.
INSERT INTO dbo."Korisnici" ("login", "pass", "ime") VALUES
    ('magacioner', upper(md5('lozinka1')), 'Marko Magacioner'),
    ('pikerka', upper(md5('lozinka2')), 'Petra Pikerka');
INSERT INTO dbo."KorisniciOvlascenja" ("uID", "privID")
SELECT k."uID", p.priv FROM dbo."Korisnici" k, (VALUES (1), (2)) p(priv) WHERE k."login" = 'magacioner'
UNION ALL SELECT k."uID", 2 FROM dbo."Korisnici" k WHERE k."login" = 'pikerka';

-- Issue 12 (receipts): delivery I12-ISP-A (pallet I12-L1:I12-P1) with receipts I12-PR-1 and I12-PR-2 (job 19),
-- delivery I12-ISP-B (pallet I12-L2:I12-P2) with receipt I12-PR-3 (refusals), the articles' barcodes and order
-- I12-POR-1 (job 20). Article I12-W has no order factor (faktorp).
INSERT INTO dbo."JediniceMere" ("sifraJM") VALUES ('KOM-I12'), ('KUT-I12');
INSERT INTO dbo."Artikli" ("artikal", "opis", "bjmID", "faktorp")
SELECT v.a, v.o, j."jmID", v.f FROM (VALUES ('I12-X', 'Vijak', 2.0), ('I12-Y', 'Matica', 1.0), ('I12-Z', 'Podloška', 1.0),
    ('I12-W', 'Tipla', NULL)) v(a, o, f) JOIN dbo."JediniceMere" j ON j."sifraJM" = 'KOM-I12';
INSERT INTO dbo."BarKodovi" ("barkod", "artID", "jmID")
SELECT v.b, a."artID", j."jmID" FROM (VALUES ('8600012000011', 'I12-X', 'KOM-I12'), ('8600012000028', 'I12-X', 'KUT-I12'),
    ('8600012000035', 'I12-Y', 'KOM-I12'), ('8600012000042', 'I12-Z', 'KOM-I12'), ('8600012000059', 'I12-W', 'KOM-I12')) v(b, a, jm)
JOIN dbo."Artikli" a ON a."artikal" = v.a JOIN dbo."JediniceMere" j ON j."sifraJM" = v.jm;
INSERT INTO dbo."PrijemiIsporukeDob" ("brojIsporukeDob", "vreme") VALUES ('I12-ISP-A', LOCALTIMESTAMP), ('I12-ISP-B', LOCALTIMESTAMP);
INSERT INTO dbo."PrijemiSignalling" ("brojPrijema", "tzapoceto", "stID") VALUES
    ('I12-PR-1', LOCALTIMESTAMP, 1), ('I12-PR-2', LOCALTIMESTAMP, 1), ('I12-PR-3', LOCALTIMESTAMP, 1);
INSERT INTO dbo."PrijemiHederi" ("prID", "imeDobavljaca", "brojDobavljaca", "brojIsporukeDob", "priDobID")
SELECT s."prID", 'Dobavljač I12', 'D-I12', d."brojIsporukeDob", d."priDobID"
FROM (VALUES ('I12-PR-1', 'I12-ISP-A'), ('I12-PR-2', 'I12-ISP-A'), ('I12-PR-3', 'I12-ISP-B')) v(p, i)
JOIN dbo."PrijemiSignalling" s ON s."brojPrijema" = v.p JOIN dbo."PrijemiIsporukeDob" d ON d."brojIsporukeDob" = v.i;
INSERT INTO dbo."PrijemiRazmena" ("prID", "brReda", "artID", "jmID", "potrebno", "primljeno", "odstampano")
SELECT s."prID", v.r, a."artID", a."bjmID", v.q, 0, 0
FROM (VALUES ('I12-PR-1', 1, 'I12-X', 10), ('I12-PR-1', 2, 'I12-Y', 4), ('I12-PR-2', 1, 'I12-Z', 3), ('I12-PR-2', 2, 'I12-X', 6),
    ('I12-PR-3', 1, 'I12-X', 2), ('I12-PR-3', 2, 'I12-W', 5)) v(p, r, a, q)
JOIN dbo."PrijemiSignalling" s ON s."brojPrijema" = v.p JOIN dbo."Artikli" a ON a."artikal" = v.a;
INSERT INTO dbo."Palete" ("priDobID", "loadNumber", "palletReference", "vreme")
SELECT d."priDobID", v.l, v.p, LOCALTIMESTAMP FROM (VALUES ('I12-ISP-A', 'I12-L1', 'I12-P1'), ('I12-ISP-B', 'I12-L2', 'I12-P2')) v(i, l, p)
JOIN dbo."PrijemiIsporukeDob" d ON d."brojIsporukeDob" = v.i;
INSERT INTO dbo."PaleteArtikli" ("plID", "artID", "potrebno", "vreme")
SELECT p."plID", a."artID", v.q, LOCALTIMESTAMP FROM (VALUES ('I12-P1', 'I12-X', 20), ('I12-P1', 'I12-Y', 5), ('I12-P2', 'I12-X', 1)) v(p, a, q)
JOIN dbo."Palete" p ON p."palletReference" = v.p JOIN dbo."Artikli" a ON a."artikal" = v.a;
INSERT INTO dbo."PorudzbineSignalling" ("brojPorudzbine", "tzapoceto", "stID") VALUES ('I12-POR-1', LOCALTIMESTAMP, 5);
INSERT INTO dbo."PorudzbineRazmena" ("pID", "brReda", "artID", "jmID", "trazeno", "odvojeno", "barkodStanje", "odstampano")
SELECT s."pID", 1, a."artID", a."bjmID", 1, 0, 0, 0 FROM dbo."PorudzbineSignalling" s, dbo."Artikli" a
WHERE s."brojPorudzbine" = 'I12-POR-1' AND a."artikal" = 'I12-W';
