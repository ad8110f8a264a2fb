-- Czas ostatniej zmiany każdej tabeli, z której korzystają listy (Source.TouchBase, SetSyncTimer, Synchronize)
CREATE TABLE IF NOT EXISTS changedate (
	TableName VARCHAR(64) NOT NULL PRIMARY KEY,
	ChangeDate DATETIME NOT NULL
);
