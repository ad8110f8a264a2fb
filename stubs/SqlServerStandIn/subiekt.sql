-- Sample Subiekt GT database for the SQL Server stand-in (MariaDB): only the tables and columns that
-- RuchTowarow reads, named as its queries spell them. Made-up data; the company NIP is not a licensed one.
DROP TABLE IF EXISTS adr__Ewid, dok__Dokument, nz__Finanse, sl_Magazyn, sl_GrupaTw, sl_GrupaKh, tw__Towar,
	dok_magruch, dok_MagWart, dok_Pozycja, ruch_RegulyRotacji;

CREATE TABLE adr__Ewid (adr_Id INT PRIMARY KEY, adr_IdObiektu INT, adr_TypAdresu INT, adr_NIP VARCHAR(20));
CREATE TABLE nz__Finanse (nzf_Id INT PRIMARY KEY, nzf_Data DATETIME);
CREATE TABLE sl_Magazyn (mag_Id INT PRIMARY KEY, mag_Symbol VARCHAR(3), mag_Nazwa VARCHAR(50), mag_Glowny TINYINT(1));
CREATE TABLE sl_GrupaTw (grt_Id INT PRIMARY KEY, grt_Nazwa VARCHAR(50));
CREATE TABLE sl_GrupaKh (grk_Id INT PRIMARY KEY, grk_Nazwa VARCHAR(50));
CREATE TABLE tw__Towar (tw_Id INT PRIMARY KEY, tw_Symbol VARCHAR(20), tw_Nazwa VARCHAR(50), tw_IdGrupa INT NULL, tw_Rodzaj INT);
CREATE TABLE dok__Dokument (dok_Id INT PRIMARY KEY, dok_Typ INT, dok_Podtyp INT, dok_MagId INT, dok_DataWyst DATETIME, dok_DoDokId INT NULL);
CREATE TABLE dok_Pozycja (ob_Id INT PRIMARY KEY, ob_DokMagId INT, ob_TowId INT, ob_Znak INT, ob_IloscMag DECIMAL(19,4), ob_WartNetto DECIMAL(19,4), ob_WartMag DECIMAL(19,4));
CREATE TABLE dok_MagWart (mw_SeriaId INT PRIMARY KEY, mw_Cena DECIMAL(19,4));
CREATE TABLE dok_magruch (mr_Id INT PRIMARY KEY, mr_TowId INT, mr_MagId INT, mr_SeriaId INT, mr_DoId INT NULL, mr_Data DATETIME, mr_Ilosc DECIMAL(19,4));

INSERT INTO adr__Ewid VALUES (1, 1, 8, '123-456-32-18'), (2, 5, 1, '987-654-32-10');
INSERT INTO nz__Finanse VALUES (1, '2026-02-27');
INSERT INTO sl_Magazyn VALUES (1, 'MAG', 'Magazyn główny', 1), (2, 'SKL', 'Sklep', 0), (3, 'HUR', 'Hurtownia', 0);
INSERT INTO sl_GrupaTw VALUES (1, 'Buty'), (2, 'Czapki'), (3, 'Akcesoria');
INSERT INTO sl_GrupaKh VALUES (1, 'Odbiorcy'), (2, 'Dostawcy');
-- tw_Rodzaj 1: towar, 8: komplet
INSERT INTO tw__Towar VALUES
	(1, 'BUT-01', 'Buty zimowe', 1, 1),
	(2, 'CZA-01', 'Czapka wełniana', 2, 1),
	(3, 'KPL-01', 'Komplet: buty i czapka', 1, 8),
	(4, 'SZN-01', 'Sznurówki', NULL, 1),
	(5, 'BUT-02', 'Buty letnie', 1, 1);

-- Documents. Magazine documents (10 PZ, 11 WZ, 12 MM+, 13 MM-, 35 PW, 36 RW) count by themselves when
-- they have no dok_DoDokId; otherwise they count under their commercial document (1/3/5 purchases,
-- 2/4/6/14/21 sales, 2 with subtype 1 left out).
INSERT INTO dok__Dokument VALUES
	(1, 10, 0, 1, '2026-02-05', NULL),
	(2, 12, 0, 1, '2026-02-06', NULL),
	(3, 11, 0, 1, '2026-02-10', NULL),
	(4, 13, 0, 1, '2026-02-12', NULL),
	(5, 1, 0, 1, '2026-02-07', NULL),
	(6, 10, 0, 1, '2026-02-07', 5),
	(7, 2, 0, 1, '2026-02-15', NULL),
	(8, 11, 0, 1, '2026-02-15', 7),
	(9, 14, 0, 1, '2026-02-20', NULL),
	(10, 11, 0, 1, '2026-02-20', 9),
	(11, 2, 1, 1, '2026-02-16', NULL),
	(12, 11, 0, 1, '2026-02-16', 11),
	(13, 10, 0, 1, '2026-01-20', NULL),
	(14, 35, 0, 2, '2026-02-08', NULL),
	(15, 6, 0, 2, '2026-02-18', NULL),
	(16, 11, 0, 2, '2026-02-18', 15),
	(17, 36, 0, 1, '2026-02-21', NULL),
	(18, 21, 0, 1, '2026-02-22', NULL),
	(19, 11, 0, 1, '2026-02-22', 18);

INSERT INTO dok_Pozycja VALUES
	(1, 1, 1, 1, 6, 36, 36),
	(2, 2, 1, 1, 2, 12, 12),
	(3, 3, 1, 1, 3, 30, 15),
	(4, 4, 1, 1, 1, 10, 5),
	(5, 6, 1, 1, 5, 25, 25),
	(6, 8, 1, 1, 4, 60, 20),
	(7, 10, 1, -1, 1, 15, 5),
	(8, 12, 1, 1, 100, 1000, 500),
	(9, 13, 1, 1, 50, 250, 250),
	(10, 1, 2, 1, 7, 70, 70),
	(11, 8, 3, 1, 2, 200, 120),
	(12, 14, 4, 1, 30, 15, 15),
	(13, 16, 4, 1, 10, 20, 5),
	(14, 17, 5, 1, 2, 0, 40),
	(15, 19, 5, 1, 1, 35, 20),
	(16, 8, 2, 1, 3, 45, 24);

INSERT INTO dok_MagWart VALUES (1, 5), (2, 6), (3, 10), (4, 0.5), (5, 20);
-- mr_DoId: the movement that a later one refers to
INSERT INTO dok_magruch VALUES
	(1, 1, 1, 1, NULL, '2026-01-10', 10),
	(2, 1, 1, 2, NULL, '2026-02-05', 6),
	(3, 1, 1, 1, 1, '2026-02-10', 3),
	(4, 2, 1, 3, NULL, '2026-01-15', 8),
	(5, 4, 2, 4, NULL, '2026-02-08', 30),
	(6, 5, 1, 5, NULL, '2026-01-05', 4);
