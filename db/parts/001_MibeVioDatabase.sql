-- MibeVio database plug-in (001): the model version each product installs in its database
-- (APPLICATION PREFIX_..., PROPERTIES the version), read when a database is checked.
DROP TABLE IF EXISTS XL_CONFIGURATION;
CREATE TABLE XL_CONFIGURATION (APPLICATION VARCHAR(50) NOT NULL PRIMARY KEY, PROPERTIES VARCHAR(2000) NULL);
