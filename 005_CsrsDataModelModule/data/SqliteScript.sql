-- Project file schema (one key/value store per table): the key is a Root property name or a
-- resource key, the value the gzip-compressed serialized object, LastUpdatedTS the save time.
CREATE TABLE IF NOT EXISTS ApplicationInformations (InfoId TEXT NOT NULL PRIMARY KEY, Info_Blob BLOB NOT NULL, LastUpdatedTS DATETIME NOT NULL);
CREATE TABLE IF NOT EXISTS InputShipEntities (EntityId TEXT NOT NULL PRIMARY KEY, Entity_Blob BLOB NOT NULL, LastUpdatedTS DATETIME NOT NULL);
CREATE TABLE IF NOT EXISTS ProjectResources (ResourceId TEXT NOT NULL PRIMARY KEY, Resource_Blob BLOB NOT NULL, LastUpdatedTS DATETIME NOT NULL);
