-- Test data for the tests under tests/ (loaded after db/ by build.sh test; not part of the library).
-- Users: 'magacioner' (password "lozinka1", MD5 digest as AppCredentials makes it) may check (1) and pick (2);
-- 'pikerka' (password "lozinka2") may only pick.
INSERT INTO dbo."Korisnici" ("login", "pass", "ime") VALUES
    ('magacioner', upper(md5('lozinka1')), 'Marko Magacioner'),
    ('pikerka', upper(md5('lozinka2')), 'Petra Pikerka');
INSERT INTO dbo."KorisniciOvlascenja" ("uID", "privID")
SELECT k."uID", p.priv FROM dbo."Korisnici" k, (VALUES (1), (2)) p(priv) WHERE k."login" = 'magacioner'
UNION ALL SELECT k."uID", 2 FROM dbo."Korisnici" k WHERE k."login" = 'pikerka';
