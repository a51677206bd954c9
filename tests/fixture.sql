-- Test data for the tests under tests/ (loaded after db/ by build.sh test; not part of the library).
-- Users: 'magacioner' (password "lozinka1", MD5 digest as AppCredentials makes it) may check (1) and pick (2);
-- 'pikerka' (password "lozinka2") may only pick.
INSERT INTO dbo."Korisnici" ("login", "pass", "ime") VALUES
    ('magacioner', upper(md5('lozinka1')), 'Marko Magacioner'),
    ('pikerka', upper(md5('lozinka2')), 'Petra Pikerka');
INSERT INTO dbo."KorisniciOvlascenja" ("uID", "privID")
SELECT k."uID", p.priv FROM dbo."Korisnici" k, (VALUES (1), (2)) p(priv) WHERE k."login" = 'magacioner'
UNION ALL SELECT k."uID", 2 FROM dbo."Korisnici" k WHERE k."login" = 'pikerka';

-- Orders: a customer, three articles with barcodes, two orders ('I8-P1' with three lines, 'I8-P2' with two),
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

-- Task distribution: two picking terminals (station type 2), articles on shelves A- and B- with
-- pack factors and masses on both sides of 10 kg, and orders I9-001 (four lines asked for, one not) and
-- I9-002 (three lines, in group 'Tura 9'), new (stID 1), with their headers.
INSERT INTO dbo."Stanice" ("computerName", "nazivStanice", "sttpID", "aktivna") VALUES
    ('TERM-I9A', 'I9 Terminal A', 2, true), ('TERM-I9B', 'I9 Terminal B', 2, true);
INSERT INTO dbo."JediniceMere" ("sifraJM") VALUES ('KOM-I9');
INSERT INTO dbo."Artikli" ("artikal", "opis", "faktorp", "adrpolice", "netoMasa") VALUES
    ('I9-ART1', 'Lak artikal A', 1, 'A-01-01', 2.5), ('I9-ART2', 'Tezak artikal A', 6, 'A-01-02', 12),
    ('I9-ART3', 'Sitan artikal A', 1, 'A-02-01', 0.8), ('I9-ART4', 'Tezak artikal B', 4, 'B-01-01', 25),
    ('I9-ART5', 'Lak artikal B', 1, 'B-02-01', 1.2);
INSERT INTO dbo."PorudzbineGrupe" ("naziv") VALUES ('Tura 9');
INSERT INTO dbo."PorudzbineSignalling" ("brojPorudzbine", "tzapoceto", "stID") VALUES
    ('I9-001', LOCALTIMESTAMP, 1), ('I9-002', LOCALTIMESTAMP, 1);
INSERT INTO dbo."PorudzbineHederi" ("pID", "imeKupca", "pgrupaID")
SELECT s."pID", 'Kupac ' || s."brojPorudzbine", CASE WHEN s."brojPorudzbine" = 'I9-002' THEN g."pgrupaID" END
FROM dbo."PorudzbineSignalling" s, dbo."PorudzbineGrupe" g WHERE s."brojPorudzbine" LIKE 'I9-%' AND g."naziv" = 'Tura 9';
INSERT INTO dbo."PorudzbineRazmena" ("pID", "brReda", "artID", "jmID", "trazeno", "odvojeno", "barkodStanje", "odstampano")
SELECT s."pID", l.red, a."artID", j."jmID", l.trazeno, 0, 0, 0
FROM (VALUES ('I9-001', 1, 'I9-ART1', 4), ('I9-001', 2, 'I9-ART2', 12), ('I9-001', 3, 'I9-ART3', 3), ('I9-001', 4, 'I9-ART4', 8),
             ('I9-001', 5, 'I9-ART5', 0), ('I9-002', 1, 'I9-ART1', 2), ('I9-002', 2, 'I9-ART4', 4), ('I9-002', 3, 'I9-ART5', 5))
     l(broj, red, art, trazeno)
JOIN dbo."PorudzbineSignalling" s ON s."brojPorudzbine" = l.broj
JOIN dbo."Artikli" a ON a."artikal" = l.art
JOIN dbo."JediniceMere" j ON j."sifraJM" = 'KOM-I9';

-- Counts: two articles with their unit and shelf addresses (POP-100 has a second address), and a
-- terminal station that counts are assigned to.
WITH jm AS (INSERT INTO dbo."JediniceMere" ("sifraJM") VALUES ('KOM') RETURNING "jmID")
INSERT INTO dbo."Artikli" ("artikal", "opis", "bjmID", "adrpolice", "adrpolice2")
SELECT a.artikal, a.opis, jm."jmID", a.adr, a.adr2 FROM jm,
    (VALUES ('POP-100', 'Vijak M6', 'A-01-01', 'B-02-01'), ('POP-200', 'Matica M6', 'A-01-02', NULL)) a(artikal, opis, adr, adr2);
INSERT INTO dbo."Stanice" ("computerName", "nazivStanice", "IDSTN", "sttpID", "aktivna")
VALUES ('TERMINAL-P1', 'Terminal popis 1', gen_random_uuid(), 2, true);

-- Put-away: two mobile terminals; supplier deliveries ISP-U1 (receipts PR-U1, PR-U2) and ISP-U2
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

-- Receipts: delivery I12-ISP-A (pallet I12-L1:I12-P1) with receipts I12-PR-1 and I12-PR-2 (scanned),
-- delivery I12-ISP-B (pallet I12-L2:I12-P2) with receipt I12-PR-3 (refusals), the articles' barcodes and order
-- I12-POR-1 (barcode lookup). Article I12-W has no order factor (faktorp).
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
INSERT INTO dbo."PorudzbineHederi" ("pID", "imeKupca") SELECT "pID", 'Kupac I12' FROM dbo."PorudzbineSignalling" WHERE "brojPorudzbine" = 'I12-POR-1';
INSERT INTO dbo."PorudzbineRazmena" ("pID", "brReda", "artID", "jmID", "trazeno", "odvojeno", "barkodStanje", "odstampano")
SELECT s."pID", 1, a."artID", a."bjmID", 1, 0, 0, 0 FROM dbo."PorudzbineSignalling" s, dbo."Artikli" a
WHERE s."brojPorudzbine" = 'I12-POR-1' AND a."artikal" = 'I12-W';

-- Lookups: two articles of the supplier 'DOB-L' at shelf L-01-01 (one also at L-02-02), each with a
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
h AS (INSERT INTO dbo."PorudzbineHederi" ("pID", "imeKupca") SELECT "pID", 'Kupac L' FROM p),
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

-- Boards: two articles; order I13-P1 for a checker to check, order I13-P2 picked at terminal I13-T1, receipt
-- I13-R1 (delivery I13-ISP1) received at desktop I13-K and partly put away at I13-T2, count "I13 popis" at I13-T3. On
-- 2026-03-10 'magacioner' works in PRIJEM at I13-K and 'pikerka' in ODVAJANJE, ULAGANJE and POPIS at the terminals:
-- stations, users, modules and documents still open, with their line changes (log kinds of db/02_lookups.sql).
INSERT INTO dbo."JediniceMere" ("sifraJM") VALUES ('I13KOM');
INSERT INTO dbo."Artikli" ("artikal", "opis", "bjmID", "netoMasa")
SELECT v.art, v.opis, j."jmID", v.masa FROM dbo."JediniceMere" j, (VALUES ('I13-A1', 'Vijak', 0.5), ('I13-A2', 'Ploča', 2.0)) v(art, opis, masa)
WHERE j."sifraJM" = 'I13KOM';
INSERT INTO dbo."PorudzbineSignalling" ("brojPorudzbine", "tzapoceto", "stID") VALUES ('I13-P1', '2026-03-10 07:00', 2), ('I13-P2', '2026-03-10 07:00', 2);
INSERT INTO dbo."PorudzbineHederi" ("pID", "imeKupca") SELECT "pID", 'Kupac I13' FROM dbo."PorudzbineSignalling" WHERE "brojPorudzbine" IN ('I13-P1', 'I13-P2');
INSERT INTO dbo."PorudzbineRazmena" ("pID", "brReda", "artID", "jmID", "trazeno", "odvojeno", "barkodStanje", "odstampano")
SELECT s."pID", v.red, a."artID", a."bjmID", v.trazeno, 0, 0, 0
FROM (VALUES ('I13-P1', 1, 'I13-A1', 10), ('I13-P1', 2, 'I13-A2', 10), ('I13-P2', 1, 'I13-A1', 8), ('I13-P2', 2, 'I13-A2', 4)) v(por, red, art, trazeno)
JOIN dbo."PorudzbineSignalling" s ON s."brojPorudzbine" = v.por JOIN dbo."Artikli" a ON a."artikal" = v.art;
INSERT INTO dbo."PrijemiSignalling" ("brojPrijema", "tzapoceto", "stID") VALUES ('I13-R1', '2026-03-10 07:00', 2);
INSERT INTO dbo."PrijemiIsporukeDob" ("brojIsporukeDob", "vreme") VALUES ('I13-ISP1', '2026-03-10 07:00');
INSERT INTO dbo."PrijemiHederi" ("prID", "imeDobavljaca", "brojIsporukeDob", "priDobID")
SELECT s."prID", 'Dobavljač I13', i."brojIsporukeDob", i."priDobID" FROM dbo."PrijemiSignalling" s, dbo."PrijemiIsporukeDob" i
WHERE s."brojPrijema" = 'I13-R1' AND i."brojIsporukeDob" = 'I13-ISP1';
INSERT INTO dbo."PrijemiRazmena" ("prID", "brReda", "artID", "jmID", "potrebno", "primljeno", "odstampano")
SELECT s."prID", v.red, a."artID", a."bjmID", v.potrebno, v.primljeno, 0 FROM (VALUES (1, 'I13-A1', 20, 8), (2, 'I13-A2', 10, 2)) v(red, art, potrebno, primljeno)
JOIN dbo."Artikli" a ON a."artikal" = v.art, dbo."PrijemiSignalling" s WHERE s."brojPrijema" = 'I13-R1';
INSERT INTO dbo."Popisi" ("naziv", "lokacija", "stID", "tzapoceto") VALUES ('I13 popis', 'Regal A', 2, '2026-03-10 07:00');
INSERT INTO dbo."Stanice" ("computerName", "nazivStanice", "IDSTN", "sttpID", "aktivna")
SELECT v.c, v.c, gen_random_uuid(), v.t, true FROM (VALUES ('I13-K', 1), ('I13-T1', 2), ('I13-T2', 2), ('I13-T3', 2)) v(c, t);
INSERT INTO dbo."PorudzbineZadaciLinije" ("paID", "stnID", "pikirano", "tlzapoceta", "zstID")
SELECT r."paID", n."stnID", v.pikirano, '2026-03-10 08:00', 2 FROM (VALUES (1, 6), (2, 3)) v(red, pikirano)
JOIN dbo."PorudzbineRazmena" r ON r."brReda" = v.red JOIN dbo."PorudzbineSignalling" s ON s."pID" = r."pID" AND s."brojPorudzbine" = 'I13-P2',
dbo."Stanice" n WHERE n."computerName" = 'I13-T1';
INSERT INTO dbo."PrijemiZadaciLinije" ("praID", "stnID", "kolicina", "adrpolice", "vreme")
SELECT r."praID", n."stnID", 4, 'A-01', '2026-03-10 09:00' FROM dbo."PrijemiRazmena" r JOIN dbo."PrijemiSignalling" s ON s."prID" = r."prID",
dbo."Stanice" n WHERE s."brojPrijema" = 'I13-R1' AND r."brReda" = 1 AND n."computerName" = 'I13-T2';
INSERT INTO dbo."PopisiStanice" ("popID", "stnID", "dodeljen", "nepAdrese")
SELECT p."popID", n."stnID", '2026-03-10 07:00', false FROM dbo."Popisi" p, dbo."Stanice" n WHERE p."naziv" = 'I13 popis' AND n."computerName" = 'I13-T3';
INSERT INTO dbo."PopisiLinijeZadaci" ("popID", "artID", "adrpolice", "kolicina", "zstID", "tzapoceto", "stnID")
SELECT p."popID", a."artID", v.adr, v.kol, 2, '2026-03-10 07:00', n."stnID" FROM (VALUES ('I13-A1', 'A-01', 7), ('I13-A2', 'A-02', 0)) v(art, adr, kol)
JOIN dbo."Artikli" a ON a."artikal" = v.art, dbo."Popisi" p, dbo."Stanice" n WHERE p."naziv" = 'I13 popis' AND n."computerName" = 'I13-T3';
-- the sessions: station (1), user (2), module (3) and document (4) opened at 07:30, 07:35, 07:40 and 07:45
INSERT INTO dbo."DnevnikAktivacijeStanica" ("stnID", "sttpID", "logActID", "vreme")
SELECT n."stnID", n."sttpID", 1, '2026-03-10 07:30' FROM dbo."Stanice" n WHERE n."computerName" LIKE 'I13-%';
INSERT INTO dbo."DnevnikPristupaSistemu" ("uID", "privID", "stnACTlogID", "logActID", "vreme")
SELECT k."uID", n."sttpID", d."stnACTlogID", 2, '2026-03-10 07:35' FROM dbo."Stanice" n JOIN dbo."DnevnikAktivacijeStanica" d ON d."stnID" = n."stnID"
JOIN dbo."Korisnici" k ON k."login" = CASE n."sttpID" WHEN 1 THEN 'magacioner' ELSE 'pikerka' END WHERE n."computerName" LIKE 'I13-%';
INSERT INTO dbo."DnevnikPristupaModulima" ("stkLogID", "logApModID", "logActID", "vreme")
SELECT p."stkLogID", v.modul, 3, '2026-03-10 07:40' FROM (VALUES ('I13-K', 2), ('I13-T1', 3), ('I13-T2', 4), ('I13-T3', 5)) v(c, modul)
JOIN dbo."Stanice" n ON n."computerName" = v.c JOIN dbo."DnevnikAktivacijeStanica" d ON d."stnID" = n."stnID"
JOIN dbo."DnevnikPristupaSistemu" p ON p."stnACTlogID" = d."stnACTlogID";
INSERT INTO dbo."DnevnikPristupaDokumentima" ("dokID", "stmodLogID", "logActID", "vreme")
SELECT CASE m."logApModID" WHEN 3 THEN (SELECT "pID" FROM dbo."PorudzbineSignalling" WHERE "brojPorudzbine" = 'I13-P2')
    WHEN 5 THEN (SELECT "popID" FROM dbo."Popisi" WHERE "naziv" = 'I13 popis') ELSE (SELECT "prID" FROM dbo."PrijemiSignalling" WHERE "brojPrijema" = 'I13-R1') END,
    m."stmodLogID", 4, '2026-03-10 07:45'
FROM dbo."Stanice" n JOIN dbo."DnevnikAktivacijeStanica" d ON d."stnID" = n."stnID" JOIN dbo."DnevnikPristupaSistemu" p ON p."stnACTlogID" = d."stnACTlogID"
JOIN dbo."DnevnikPristupaModulima" m ON m."stkLogID" = p."stkLogID" WHERE n."computerName" LIKE 'I13-%';
-- the line changes (logActID 10): received 5 + 3 of A1 and 2 of A2 at I13-K, picked 6 of A1 and 3 of A2 at I13-T1,
-- 4 of A1 put away at I13-T2, 7 of A1 counted at I13-T3
INSERT INTO dbo."DnevnikModifikacijeLinija" ("dokLogID", "logActID", "redID", "vrednost", "deltavrednost", "vreme")
SELECT dpd."dokLogID", 10, CASE m."logApModID" WHEN 2 THEN pr."praID" WHEN 3 THEN po."paID" WHEN 4 THEN pz."przaID" ELSE pl."popaID" END,
    v.vrednost, v.delta, v.vreme::timestamp
FROM (VALUES ('I13-K', 'I13-A1', 5, 5, '2026-03-10 08:00'), ('I13-K', 'I13-A1', 8, 3, '2026-03-10 08:10'), ('I13-K', 'I13-A2', 2, 2, '2026-03-10 08:20'),
             ('I13-T1', 'I13-A1', 6, 6, '2026-03-10 08:05'), ('I13-T1', 'I13-A2', 3, 3, '2026-03-10 08:15'),
             ('I13-T2', 'I13-A1', 4, 4, '2026-03-10 09:00'), ('I13-T3', 'I13-A1', 7, 7, '2026-03-10 09:30')) v(c, art, vrednost, delta, vreme)
JOIN dbo."Artikli" a ON a."artikal" = v.art JOIN dbo."Stanice" n ON n."computerName" = v.c
JOIN dbo."DnevnikAktivacijeStanica" d ON d."stnID" = n."stnID" JOIN dbo."DnevnikPristupaSistemu" p ON p."stnACTlogID" = d."stnACTlogID"
JOIN dbo."DnevnikPristupaModulima" m ON m."stkLogID" = p."stkLogID" JOIN dbo."DnevnikPristupaDokumentima" dpd ON dpd."stmodLogID" = m."stmodLogID"
LEFT JOIN dbo."PrijemiRazmena" pr ON pr."prID" = dpd."dokID" AND pr."artID" = a."artID" AND m."logApModID" = 2
LEFT JOIN dbo."PorudzbineRazmena" po ON po."pID" = dpd."dokID" AND po."artID" = a."artID" AND m."logApModID" = 3
LEFT JOIN dbo."PrijemiZadaciLinije" pz ON pz."stnID" = n."stnID" AND m."logApModID" = 4
LEFT JOIN dbo."PopisiLinijeZadaci" pl ON pl."popID" = dpd."dokID" AND pl."artID" = a."artID" AND m."logApModID" = 5;

-- Terminal service calls: the terminal TERMINAL-15 (type 2) with its tasks on the orders T15-1 (picks; line 2 not
-- released) and T15-2 (baskets), basket K15-2 held by order T15-3; the delivery ISP-T15 (receipts PR-T15-1 and -2 assigned to
-- the terminal for put-away) and ISP-T15-X (not assigned); the counts 'Popis T15' (assigned), '... zatvoren' (closed, with its three counted lines) and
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
INSERT INTO dbo."PopisiLinijeZadaci" ("popID", "artID", "adrpolice", "kolicina", "zstID", "tzapoceto", "stnID")
SELECT p."popID", a."artID", a."adrpolice", 5, 4, LOCALTIMESTAMP, st."stnID" FROM dbo."Popisi" p, dbo."Artikli" a, dbo."Stanice" st
WHERE p."naziv" = 'Popis T15 zatvoren' AND a."artikal" IN ('T15-A1', 'T15-A2', 'T15-A3') AND st."computerName" = 'TERMINAL-15';
