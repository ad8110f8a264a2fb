-- Tabele przykładu biblioteki Dalrilin (MariaDB)
CREATE TABLE IF NOT EXISTS dzialy (
	id BIGINT AUTO_INCREMENT PRIMARY KEY,
	nazwa VARCHAR(60),
	zmiana TIMESTAMP DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
	status SMALLINT DEFAULT 0
);
CREATE TABLE IF NOT EXISTS osoby (
	id BIGINT AUTO_INCREMENT PRIMARY KEY,
	nazwisko VARCHAR(60),
	urodzony DATETIME NULL,
	plec SMALLINT NULL,
	dzial_id BIGINT NULL,
	zmiana TIMESTAMP DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
	status SMALLINT DEFAULT 0
);
-- typ 0: uprawnienie użytkownika, inny: grupy
CREATE TABLE IF NOT EXISTS uprawnienia (
	kod VARCHAR(30) NOT NULL,
	dostep SMALLINT NOT NULL,
	osoba BIGINT NOT NULL,
	typ SMALLINT NOT NULL
);
INSERT INTO dzialy (id, nazwa) VALUES (1, 'Sprzedaż'), (2, 'Magazyn') ON DUPLICATE KEY UPDATE nazwa = VALUES(nazwa);
INSERT INTO uprawnienia (kod, dostep, osoba, typ) SELECT 'OSOBY_DODAJ', 1, 1, 1 FROM DUAL WHERE NOT EXISTS (SELECT * FROM uprawnienia);
INSERT INTO osoby (nazwisko, urodzony, plec, dzial_id) SELECT 'Nowak', '1980-05-17', 1, 2 FROM DUAL WHERE NOT EXISTS (SELECT * FROM osoby);
