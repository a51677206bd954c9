-- Rows of the lookup tables whose values the code names in its enums.
-- Statusi: StatusiEnum.ESTATPOR / ESTATPRI / ESTAPOP (5 is Preuzet for orders and receipts, Predat for counts)
INSERT INTO dbo."Statusi" ("stID", "status", "opisstatusa") VALUES
    (0, 'Nepoznat', 'Nepoznat status'),
    (1, 'Nov', 'Nov dokument'),
    (2, 'Aktivan', 'Dokument je u obradi'),
    (3, 'Suspendovan', 'Obrada je prekinuta'),
    (4, 'Zatvoren', 'Obrada je završena'),
    (5, 'Preuzet', 'Preuzet (predat) u ERP'),
    (6, 'ZaOdobrenje', 'Čeka odobrenje');
-- StatusiZadataka: StatusiEnum.ESTATZAD
INSERT INTO dbo."StatusiZadataka" ("zstID", "statusZadatka", "opis") VALUES
    (0, 'Nov', 'Nov zadatak'),
    (1, 'ZaObradu', 'Zadatak je dodeljen za obradu'),
    (2, 'UObradi', 'Zadatak je u obradi'),
    (3, 'Suspendovan', 'Obrada zadatka je prekinuta'),
    (4, 'Potvrđen', 'Zadatak je potvrđen'),
    (5, 'OtkazanaObrada', 'Obrada zadatka je otkazana');
-- StaniceTipovi: StaniceData.TIPOVISTANICA
INSERT INTO dbo."StaniceTipovi" ("sttpID", "tipStanice") VALUES
    (0, 'Nedefinisan'), (1, 'Računar'), (2, 'Mobilni terminal');
-- DnevnikTipoviModula: DnevnikTipoviModula.TIPOVIMODULA (SVI = 0 is only a filter)
INSERT INTO dbo."DnevnikTipoviModula" ("logApModID", "nazivModula") VALUES
    (1, 'IZDAVANJE'), (2, 'PRIJEM'), (3, 'ODVAJANJE'), (4, 'ULAGANJE'), (5, 'POPIS');
-- DnevnikTipoviAktivnosti (logActID of the logs): 1 station activated, 2 user logged in, 3 module opened,
-- 4 OTVOREN (document opened), 5 station deactivated, 6 user logged out, 7 module closed,
-- 8 document confirmed (closed), 9 document suspended (closed), 10 PROMENAVREDNOSTI = ažuriranjeKoličineLinije
-- (line quantity changed), 11 ažuriranjeKoli4inePoJedinici (line quantity changed per unit).
-- A closing row points at its opening row through parentID.
INSERT INTO dbo."DnevnikTipoviAktivnosti" ("logActID") VALUES (1), (2), (3), (4), (5), (6), (7), (8), (9), (10), (11);
-- DnevnikTipoviGresaka: DnevnikTipoviGresaka.TIPGRESKE (no fault, 0, is logged as NULL)
INSERT INTO dbo."DnevnikTipoviGresaka" ("logFaultID") VALUES (1);
-- KorisniciPrivilegije: 1 checker (desktop, station type 1), 2 picker (terminal, station type 2),
-- as the worker boards pass them to SELVARO_REP_StaniceStanjeSummary
INSERT INTO dbo."KorisniciPrivilegije" ("privID") VALUES (1), (2);
