-- Stand-in for the application's database: the example database that start.sh makes with sqlite3
-- where it is missing, holding the INI row whose date step 1 shows.
CREATE TABLE INI (INI_SECTION TEXT, INI_KEY TEXT, INI_VALUE TEXT);
INSERT INTO INI VALUES ('VERSION', 'LastUpdateDate', '2024-01-15');
