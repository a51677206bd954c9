-- Test data for the tests under tests/ (loaded after db/ by build.sh test; not part of the library).
-- Users: 'magacioner' (password "lozinka1", MD5 digest as AppCredentials makes it) may check (1) and pick (2);
-- 'pikerka' (password "lozinka2") may only pick.
INSERT INTO dbo."Korisnici" ("login", "pass", "ime") VALUES
    ('magacioner', upper(md5('lozinka1')), 'Marko Magacioner'),
    ('pikerka', upper(md5('lozinka2')), 'Petra Pikerka');
INSERT INTO dbo."KorisniciOvlascenja" ("uID", "privID")
SELECT k."uID", p.priv FROM dbo."Korisnici" k, (VALUES (1), (2)) p(priv) WHERE k."login" = 'magacioner'
UNION ALL SELECT k."uID", 2 FROM dbo."Korisnici" k WHERE k."login" = 'pikerka';

-- Issue 13 (boards): two articles; order I13-P1 for a checker to check, order I13-P2 picked at terminal I13-T1, receipt
-- I13-R1 (delivery I13-ISP1) received at desktop I13-K and partly put away at I13-T2, count "I13 popis" at I13-T3. On
-- 2026-03-10 'magacioner' works in PRIJEM at I13-K and 'pikerka' in ODVAJANJE, ULAGANJE and POPIS at the terminals:
-- stations, users, modules and documents still open, with their line changes (log kinds of db/02_lookups.sql).
INSERT INTO dbo."JediniceMere" ("sifraJM") VALUES ('I13KOM');
INSERT INTO dbo."Artikli" ("artikal", "opis", "bjmID", "netoMasa")
SELECT v.art, v.opis, j."jmID", v.masa FROM dbo."JediniceMere" j, (VALUES ('I13-A1', 'Vijak', 0.5), ('I13-A2', 'Ploča', 2.0)) v(art, opis, masa)
WHERE j."sifraJM" = 'I13KOM';
INSERT INTO dbo."PorudzbineSignalling" ("brojPorudzbine", "tzapoceto", "stID") VALUES ('I13-P1', '2026-03-10 07:00', 2), ('I13-P2', '2026-03-10 07:00', 2);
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
