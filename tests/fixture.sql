-- Test data for the tests under tests/ (loaded after db/ by build.sh test; not part of the library).
-- Users: 'magacioner' (password "lozinka1", MD5 digest as AppCredentials makes it) may check (1) and pick (2);
-- 'pikerka' (password "lozinka2") may only pick.
INSERT INTO dbo."Korisnici" ("login", "pass", "ime") VALUES
    ('magacioner', upper(md5('lozinka1')), 'Marko Magacioner'),
    ('pikerka', upper(md5('lozinka2')), 'Petra Pikerka');
INSERT INTO dbo."KorisniciOvlascenja" ("uID", "privID")
SELECT k."uID", p.priv FROM dbo."Korisnici" k, (VALUES (1), (2)) p(priv) WHERE k."login" = 'magacioner'
UNION ALL SELECT k."uID", 2 FROM dbo."Korisnici" k WHERE k."login" = 'pikerka';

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
