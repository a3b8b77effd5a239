-- 020 BKSTMT / AF / THDPART services: the small data their tests read (tables come from 003 and 004).
-- A sanctioned identity of the UN list (AF officialexcludeunlist).
DELETE FROM DTSAFUNENTRY WHERE UNID = 920001;
INSERT INTO DTSAFUNENTRY (UNID, NAME1, NAME2, NAME3, NAME4, UNTYPE, TYPELST) VALUES (920001, 'ECHO', 'STMTAF', '', '', 'Individual', 'DPRK');
-- A store (party of type 1000) the third-party lists are kept for (THDPART).
DELETE FROM DTSPAYPARTIES WHERE VPNAME = 'STMTSTORE';
INSERT INTO DTSPAYPARTIES (VPNAME, NOM, TYPE_PARTENAIRE, AS_TRANSITION, IS_CP, ACTIONUSER, NONRESIDENT, TYPE_AUTRE_IDENT, EMET_INTERCHANGE) VALUES ('STMTSTORE', 'Statement store', 1000, 0, 0, '$SYSTEM$', 0, 0, 0);
