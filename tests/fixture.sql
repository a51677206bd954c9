-- Test data for the tests under tests/ (loaded after db/ by build.sh test; not part of the library).
-- Users: 'magacioner' (password "lozinka1", MD5 digest as AppCredentials makes it) may check (1) and pick (2);
-- 'pikerka' (password "lozinka2") may only pick.
INSERT INTO dbo."Korisnici" ("login", "pass", "ime") VALUES
    ('magacioner', upper(md5('lozinka1')), 'Marko Magacioner'),
    ('pikerka', upper(md5('lozinka2')), 'Petra Pikerka');
INSERT INTO dbo."KorisniciOvlascenja" ("uID", "privID")
SELECT k."uID", p.priv FROM dbo."Korisnici" k, (VALUES (1), (2)) p(priv) WHERE k."login" = 'magacioner'
UNION ALL SELECT k."uID", 2 FROM dbo."Korisnici" k WHERE k."login" = 'pikerka';

-- Issue 10 (counts): two articles with their unit and shelf addresses (POP-100 has a second address), and a
-- terminal station that counts are assigned to.
WITH jm AS (INSERT INTO dbo."JediniceMere" ("sifraJM") VALUES ('KOM') RETURNING "jmID")
INSERT INTO dbo."Artikli" ("artikal", "opis", "bjmID", "adrpolice", "adrpolice2")
SELECT a.artikal, a.opis, jm."jmID", a.adr, a.adr2 FROM jm,
    (VALUES ('POP-100', 'Vijak M6', 'A-01-01', 'B-02-01'), ('POP-200', 'Matica M6', 'A-01-02', NULL)) a(artikal, opis, adr, adr2);
INSERT INTO dbo."Stanice" ("computerName", "nazivStanice", "IDSTN", "sttpID", "aktivna")
VALUES ('TERMINAL-P1', 'Terminal popis 1', gen_random_uuid(), 2, true);
