-- Test data for the tests under tests/ (loaded after db/ by build.sh test; not part of the library).
-- Users: 'magacioner' (password "lozinka1", MD5 digest as AppCredentials makes it) may check (1) and pick (2);
-- 'pikerka' (password "lozinka2") may only pick.
INSERT INTO dbo."Korisnici" ("login", "pass", "ime") VALUES
    ('magacioner', upper(md5('lozinka1')), 'Marko Magacioner'),
    ('pikerka', upper(md5('lozinka2')), 'Petra Pikerka');
INSERT INTO dbo."KorisniciOvlascenja" ("uID", "privID")
SELECT k."uID", p.priv FROM dbo."Korisnici" k, (VALUES (1), (2)) p(priv) WHERE k."login" = 'magacioner'
UNION ALL SELECT k."uID", 2 FROM dbo."Korisnici" k WHERE k."login" = 'pikerka';

-- Issue 9 (task distribution): two picking terminals (station type 2), articles on shelves A- and B- with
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
