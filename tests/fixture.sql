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

-- Issue 16 (lookups): two articles of the supplier 'DOB-L' at shelf L-01-01 (one also at L-02-02), each with a
-- unit, barcodes and an English declaration text for the first; order 'L-P1' with two lines, the first picked 4 of 10
-- into basket 'KORPA-L1'; receipt 'L-R1' with one line.
WITH j AS (INSERT INTO dbo."JediniceMere" ("sifraJM") VALUES ('L-KOM') RETURNING "jmID"),
dr AS (INSERT INTO dbo."Drzave" ("kodDrzave", "nazivDrzave") VALUES ('DE', 'Nemačka') RETURNING "drzavaID"),
d AS (INSERT INTO dbo."Dobavljaci" ("kod", "naziv", "drzavaID") SELECT 'DOB-L', 'Dobavljač L', "drzavaID" FROM dr RETURNING "dobavljacID"),
pp AS (INSERT INTO dbo."ProizvodjackiPodaci" ("ProizvKod", "ProizvOpis") VALUES ('PR-L', 'Proizvođač L') RETURNING "ppodID"),
a AS (INSERT INTO dbo."Artikli" ("artikal", "opis", "bjmID", "faktorp", "dobavljacID", "adrpolice", "adrpolice2", "ppodID", "netoMasa", "kolPoJd")
    SELECT v.artikal, v.opis, j."jmID", 1, d."dobavljacID", 'L-01-01', v.adr2, pp."ppodID", v.masa, 1
    FROM j, d, pp, (VALUES ('L-100', 'Šraf L', 'L-02-02', 0.5), ('L-200', 'Matica L', NULL, 0.2)) v(artikal, opis, adr2, masa)
    RETURNING "artID", "artikal", "bjmID"),
jz AS (INSERT INTO dbo."KodoviJezika" ("kodJezika") VALUES ('L-EN') RETURNING "kodJID"),
ap AS (INSERT INTO dbo."ArtikliPrevodi" ("artID", "kodJID", "opis", "opis2") SELECT a."artID", jz."kodJID", 'Screw L', 'Steel' FROM a, jz WHERE a."artikal" = 'L-100'),
b AS (INSERT INTO dbo."BarKodovi" ("barkod", "artID", "jmID") SELECT '860' || replace(a."artikal", '-', '') || s, a."artID", a."bjmID" FROM a, (VALUES ('1'), ('2')) x(s)
    WHERE a."artikal" = 'L-100' OR s = '1'),
p AS (INSERT INTO dbo."PorudzbineSignalling" ("brojPorudzbine", "tzapoceto", "stID") VALUES ('L-P1', '2026-12-01 08:00', 1) RETURNING "pID"),
r AS (INSERT INTO dbo."PorudzbineRazmena" ("pID", "brReda", "artID", "jmID", "trazeno", "odvojeno", "barkodStanje", "odstampano", "tlastchange")
    SELECT p."pID", row_number() OVER (ORDER BY a."artikal"), a."artID", a."bjmID", 10, 3, 0, 0, '2026-12-01 09:00' FROM p, a RETURNING "paID", "brReda"),
z AS (INSERT INTO dbo."PorudzbineZadaciLinije" ("paID", "pikirano", "tlzapoceta", "zstID") SELECT "paID", 4, '2026-12-01 09:00', 2 FROM r WHERE "brReda" = 1 RETURNING "paID"),
k AS (INSERT INTO dbo."Korpe" ("barkod", "vreme") VALUES ('KORPA-L1', '2026-12-01 08:00') RETURNING "kpID"),
zk AS (INSERT INTO dbo."PorudzbineZadaciLinijeKorpe" ("kpID", "paID", "inkol", "outkol", "vreme") SELECT k."kpID", z."paID", 4, 0, '2026-12-01 09:00' FROM k, z),
pr AS (INSERT INTO dbo."PrijemiSignalling" ("brojPrijema", "tzapoceto", "stID") VALUES ('L-R1', '2026-12-01 08:00', 1) RETURNING "prID")
INSERT INTO dbo."PrijemiRazmena" ("prID", "brReda", "artID", "jmID", "potrebno", "primljeno", "odstampano")
SELECT pr."prID", 1, a."artID", a."bjmID", 5, 0, 0 FROM pr, a WHERE a."artikal" = 'L-100';
-- the ERP's ledger of these articles: L-100 received 10 and shipped 3
INSERT INTO dbo."NAV_Item_Ledger_Entry" ("Entry_No_", "Item_No_", "Quantity")
VALUES (1601, 'L-100', 10), (1602, 'L-100', -3);
