-- Part of the stand-in for Oracle (stubs/OracleClient): what a database needs beyond MariaDB's
-- sql_mode=ORACLE for the project's SQL. Loaded into each database (rcm, melradex) by
-- stubs/setup-databases.sh. Gives Oracle's TO_DATE, TRANSLATE, REGEXP_LIKE, INSTR with a position and an
-- occurrence (as ORA_INSTR, which the stand-in calls for it) and the data-dictionary views the code reads
-- (USER_OBJECTS, USER_TABLES, ALL_TABLES, ALL_VIEWS, ALL_TAB_COLUMNS, ALL_CONSTRAINTS, ALL_CONS_COLUMNS,
-- ALL_TAB_PRIVS, DBA_OBJECTS and the v$ views used), built over information_schema. Names are upper case
-- as Oracle stores unquoted names; OWNER is the upper-cased database name. The views run with the
-- rights of the user who reads them, so each account sees its own objects, as in Oracle.
SET sql_mode = DEFAULT;

DELIMITER //

-- TO_DATE(text or number, Oracle format mask): the masks the code uses (DD, MM, YYYY, YY, HH24, HH, MI,
-- SS, AM/PM, MON, MONTH) with any separators. A value that is already a date (a nested TO_DATE)
-- is taken as it is.
CREATE OR REPLACE FUNCTION TO_DATE(val VARCHAR(100), fmt VARCHAR(100)) RETURNS DATETIME DETERMINISTIC
BEGIN
  DECLARE f VARCHAR(200);
  DECLARE result DATETIME;
  DECLARE CONTINUE HANDLER FOR 1411 SET result = NULL;
  IF val IS NULL THEN RETURN NULL; END IF;
  IF val REGEXP '^[0-9]{4}-[0-9]{2}-[0-9]{2}( [0-9]{2}:[0-9]{2}:[0-9]{2}(\\.[0-9]+)?)?$' THEN
    RETURN CAST(val AS DATETIME);
  END IF;
  SET f = UPPER(IFNULL(fmt, 'DD-MON-RR'));
  SET f = REPLACE(f, 'YYYY', '%Y');
  SET f = REPLACE(f, 'RRRR', '%Y');
  SET f = REPLACE(f, 'YY', '%y');
  SET f = REPLACE(f, 'RR', '%y');
  SET f = REPLACE(f, 'MONTH', '%M');
  SET f = REPLACE(f, 'MON', '%b');
  SET f = REPLACE(f, 'MM', '%m');
  SET f = REPLACE(f, 'DD', '%d');
  SET f = REPLACE(f, 'HH24', '%H');
  SET f = REPLACE(f, 'HH12', '%h');
  SET f = REPLACE(f, 'HH', '%h');
  SET f = REPLACE(f, 'MI', '%i');
  SET f = REPLACE(f, 'SS', '%s');
  SET f = REPLACE(f, 'AM', '%p');
  SET f = REPLACE(f, 'PM', '%p');
  SET result = STR_TO_DATE(TRIM(val), f);
  IF result IS NULL THEN
    -- Oracle matches separators loosely: try again with them left out on both sides.
    SET result = STR_TO_DATE(REGEXP_REPLACE(TRIM(val), '[^0-9A-Za-z]', ''), REGEXP_REPLACE(f, '[^%A-Za-z]', ''));
  END IF;
  IF result IS NULL THEN
    SIGNAL SQLSTATE '22007' SET MESSAGE_TEXT = 'ORA-01861: literal does not match format string';
  END IF;
  RETURN result;
END//

-- TRANSLATE(text, from, to): each character of "from" becomes the one at the same place in "to", or is
-- dropped when "to" is shorter.
CREATE OR REPLACE FUNCTION TRANSLATE(val TEXT CHARACTER SET utf8mb4, src TEXT CHARACTER SET utf8mb4, dst TEXT CHARACTER SET utf8mb4)
  RETURNS TEXT CHARACTER SET utf8mb4 DETERMINISTIC
BEGIN
  DECLARE result TEXT CHARACTER SET utf8mb4 DEFAULT '';
  DECLARE i INT DEFAULT 1;
  DECLARE k INT;
  DECLARE c VARCHAR(1) CHARACTER SET utf8mb4;
  IF val IS NULL OR src IS NULL OR dst IS NULL THEN RETURN NULL; END IF;
  WHILE i <= CHAR_LENGTH(val) DO
    SET c = SUBSTRING(val, i, 1);
    SET k = LOCATE(c COLLATE utf8mb4_bin, src COLLATE utf8mb4_bin);
    IF k = 0 THEN SET result = CONCAT(result, c);
    ELSEIF k <= CHAR_LENGTH(dst) THEN SET result = CONCAT(result, SUBSTRING(dst, k, 1));
    END IF;
    SET i = i + 1;
  END WHILE;
  RETURN NULLIF(result, '');
END//

-- REGEXP_LIKE(text, pattern): case-sensitive, as in Oracle.
CREATE OR REPLACE FUNCTION REGEXP_LIKE(val TEXT CHARACTER SET utf8mb4, pattern TEXT CHARACTER SET utf8mb4) RETURNS INT DETERMINISTIC
BEGIN
  RETURN val COLLATE utf8mb4_bin REGEXP pattern;
END//

-- INSTR with a start position and an occurrence (MariaDB's own INSTR takes two arguments; the stand-in
-- calls this one for three or four).
CREATE OR REPLACE FUNCTION ORA_INSTR(val TEXT CHARACTER SET utf8mb4, sub TEXT CHARACTER SET utf8mb4, pos INT, occurrence INT) RETURNS INT DETERMINISTIC
BEGIN
  DECLARE found INT DEFAULT 0;
  DECLARE n INT DEFAULT 0;
  IF val IS NULL OR sub IS NULL OR pos IS NULL OR occurrence IS NULL THEN RETURN NULL; END IF;
  IF pos < 0 THEN
    SET pos = CHAR_LENGTH(val) + pos + 1;
    WHILE pos >= 1 AND n < occurrence DO
      IF SUBSTRING(val, pos, CHAR_LENGTH(sub)) COLLATE utf8mb4_bin = sub COLLATE utf8mb4_bin THEN SET n = n + 1; SET found = pos; END IF;
      SET pos = pos - 1;
    END WHILE;
  ELSE
    WHILE n < occurrence DO
      SET found = LOCATE(sub COLLATE utf8mb4_bin, val COLLATE utf8mb4_bin, pos);
      IF found = 0 THEN RETURN 0; END IF;
      SET n = n + 1;
      SET pos = found + 1;
    END WHILE;
  END IF;
  RETURN IF(n = occurrence, found, 0);
END//

DELIMITER ;

-- Triggers of tables on which ALTER TABLE .. DISABLE ALL TRIGGERS ran, kept until ENABLE (see OracleCommand).
CREATE TABLE IF NOT EXISTS ORA_DISABLED_TRIGGERS (TABLE_NAME VARCHAR(64) NOT NULL, TRIGGER_NAME VARCHAR(64) NOT NULL,
  SQL_MODE VARCHAR(1024), STATEMENT LONGTEXT);

-- The stand-in's own tables and views are no objects of the program's.
CREATE OR REPLACE SQL SECURITY INVOKER VIEW ORA_DICTIONARY_NAMES AS
SELECT 'ORA_DICTIONARY_NAMES' AS NAME UNION ALL SELECT 'ORA_DISABLED_TRIGGERS' UNION ALL SELECT 'USER_OBJECTS' UNION ALL SELECT 'USER_TABLES'
UNION ALL SELECT 'ALL_TABLES' UNION ALL SELECT 'ALL_VIEWS' UNION ALL SELECT 'ALL_TAB_COLUMNS'
UNION ALL SELECT 'ALL_CONSTRAINTS' UNION ALL SELECT 'ALL_CONS_COLUMNS' UNION ALL SELECT 'ALL_TAB_PRIVS'
UNION ALL SELECT 'DBA_OBJECTS' UNION ALL SELECT 'V$MYSTAT' UNION ALL SELECT 'V$SESSTAT'
UNION ALL SELECT 'V$STATNAME' UNION ALL SELECT 'V$PARAMETER' UNION ALL SELECT 'V$LOCKED_OBJECT';

CREATE OR REPLACE SQL SECURITY INVOKER VIEW DBA_OBJECTS AS
SELECT UPPER(TABLE_SCHEMA) AS OWNER, UPPER(TABLE_NAME) AS OBJECT_NAME,
       CASE TABLE_TYPE WHEN 'VIEW' THEN 'VIEW' WHEN 'SEQUENCE' THEN 'SEQUENCE' ELSE 'TABLE' END AS OBJECT_TYPE,
       CRC32(CONCAT(UPPER(TABLE_SCHEMA), '.', UPPER(TABLE_NAME))) AS OBJECT_ID, CREATE_TIME AS CREATED, 'VALID' AS STATUS
FROM information_schema.TABLES
WHERE TABLE_SCHEMA NOT IN ('information_schema', 'mysql', 'performance_schema', 'sys')
  AND UPPER(TABLE_NAME) NOT IN (SELECT NAME FROM ORA_DICTIONARY_NAMES)
UNION ALL
SELECT UPPER(TRIGGER_SCHEMA), UPPER(TRIGGER_NAME), 'TRIGGER',
       CRC32(CONCAT(UPPER(TRIGGER_SCHEMA), '.', UPPER(TRIGGER_NAME))), CREATED, 'VALID'
FROM information_schema.TRIGGERS;

CREATE OR REPLACE SQL SECURITY INVOKER VIEW USER_OBJECTS AS
SELECT OBJECT_NAME, OBJECT_TYPE, OBJECT_ID, CREATED, STATUS FROM DBA_OBJECTS WHERE OWNER = UPPER(DATABASE());

CREATE OR REPLACE SQL SECURITY INVOKER VIEW ALL_TABLES AS
SELECT UPPER(TABLE_SCHEMA) AS OWNER, UPPER(TABLE_NAME) AS TABLE_NAME, TABLE_ROWS AS NUM_ROWS
FROM information_schema.TABLES
WHERE TABLE_TYPE = 'BASE TABLE' AND TABLE_SCHEMA NOT IN ('information_schema', 'mysql', 'performance_schema', 'sys')
  AND UPPER(TABLE_NAME) NOT IN (SELECT NAME FROM ORA_DICTIONARY_NAMES);

CREATE OR REPLACE SQL SECURITY INVOKER VIEW USER_TABLES AS
SELECT TABLE_NAME, NUM_ROWS FROM ALL_TABLES WHERE OWNER = UPPER(DATABASE());

CREATE OR REPLACE SQL SECURITY INVOKER VIEW ALL_VIEWS AS
SELECT UPPER(TABLE_SCHEMA) AS OWNER, UPPER(TABLE_NAME) AS VIEW_NAME, VIEW_DEFINITION AS TEXT
FROM information_schema.VIEWS
WHERE TABLE_SCHEMA NOT IN ('information_schema', 'mysql', 'performance_schema', 'sys')
  AND UPPER(TABLE_NAME) NOT IN (SELECT NAME FROM ORA_DICTIONARY_NAMES);

-- Column types by the names Oracle gives them (sql_mode=ORACLE turned VARCHAR2 into varchar, NUMBER into
-- decimal or double, DATE into datetime, RAW into varbinary, BLOB into longblob, CLOB into longtext).
CREATE OR REPLACE SQL SECURITY INVOKER VIEW ALL_TAB_COLUMNS AS
SELECT UPPER(c.TABLE_SCHEMA) AS OWNER, UPPER(c.TABLE_NAME) AS TABLE_NAME, UPPER(c.COLUMN_NAME) AS COLUMN_NAME,
       CASE c.DATA_TYPE
         WHEN 'varchar' THEN 'VARCHAR2' WHEN 'char' THEN 'CHAR'
         WHEN 'decimal' THEN 'NUMBER' WHEN 'int' THEN 'NUMBER' WHEN 'bigint' THEN 'NUMBER'
         WHEN 'smallint' THEN 'NUMBER' WHEN 'tinyint' THEN 'NUMBER' WHEN 'double' THEN 'NUMBER'
         WHEN 'float' THEN 'FLOAT' WHEN 'datetime' THEN 'DATE' WHEN 'date' THEN 'DATE'
         WHEN 'timestamp' THEN 'TIMESTAMP(6)' WHEN 'varbinary' THEN 'RAW' WHEN 'binary' THEN 'RAW'
         WHEN 'longblob' THEN 'BLOB' WHEN 'blob' THEN 'BLOB' WHEN 'mediumblob' THEN 'BLOB'
         WHEN 'longtext' THEN 'CLOB' WHEN 'text' THEN 'CLOB' WHEN 'mediumtext' THEN 'CLOB'
         ELSE UPPER(c.DATA_TYPE) END AS DATA_TYPE,
       CAST(NULL AS CHAR(3)) AS DATA_TYPE_MOD,
       CASE WHEN c.DATA_TYPE IN ('datetime', 'date') THEN 7
            WHEN c.DATA_TYPE IN ('decimal', 'int', 'bigint', 'smallint', 'tinyint', 'double', 'float') THEN 22
            WHEN c.DATA_TYPE IN ('longblob', 'blob', 'mediumblob', 'longtext', 'text', 'mediumtext') THEN 4000
            ELSE IFNULL(c.CHARACTER_MAXIMUM_LENGTH, 0) END AS DATA_LENGTH,
       CASE WHEN c.DATA_TYPE = 'decimal' THEN c.NUMERIC_PRECISION END AS DATA_PRECISION,
       CASE WHEN c.DATA_TYPE IN ('decimal', 'int', 'bigint', 'smallint', 'tinyint') THEN c.NUMERIC_SCALE END AS DATA_SCALE,
       CASE WHEN c.DATA_TYPE IN ('varchar', 'char') THEN c.CHARACTER_MAXIMUM_LENGTH ELSE 0 END AS CHAR_LENGTH,
       CASE c.IS_NULLABLE WHEN 'YES' THEN 'Y' ELSE 'N' END AS NULLABLE,
       c.ORDINAL_POSITION AS COLUMN_ID, c.COLUMN_DEFAULT AS DATA_DEFAULT
FROM information_schema.COLUMNS c
WHERE c.TABLE_SCHEMA NOT IN ('information_schema', 'mysql', 'performance_schema', 'sys')
  AND UPPER(c.TABLE_NAME) NOT IN (SELECT NAME FROM ORA_DICTIONARY_NAMES)
  AND NOT EXISTS (SELECT 1 FROM information_schema.TABLES s WHERE s.TABLE_SCHEMA = c.TABLE_SCHEMA
                  AND s.TABLE_NAME = c.TABLE_NAME AND s.TABLE_TYPE = 'SEQUENCE');

-- MariaDB names every primary key PRIMARY; here it is PK_<table>, so that names are unique per owner
-- as in Oracle.
CREATE OR REPLACE SQL SECURITY INVOKER VIEW ALL_CONSTRAINTS AS
SELECT UPPER(t.CONSTRAINT_SCHEMA) AS OWNER,
       CASE WHEN t.CONSTRAINT_TYPE = 'PRIMARY KEY' THEN CONCAT('PK_', UPPER(t.TABLE_NAME)) ELSE UPPER(t.CONSTRAINT_NAME) END AS CONSTRAINT_NAME,
       CASE t.CONSTRAINT_TYPE WHEN 'PRIMARY KEY' THEN 'P' WHEN 'FOREIGN KEY' THEN 'R' WHEN 'UNIQUE' THEN 'U' ELSE 'C' END AS CONSTRAINT_TYPE,
       UPPER(t.TABLE_NAME) AS TABLE_NAME,
       (SELECT CASE WHEN r.UNIQUE_CONSTRAINT_NAME = 'PRIMARY' THEN CONCAT('PK_', UPPER(r.REFERENCED_TABLE_NAME)) ELSE UPPER(r.UNIQUE_CONSTRAINT_NAME) END
          FROM information_schema.REFERENTIAL_CONSTRAINTS r
         WHERE r.CONSTRAINT_SCHEMA = t.CONSTRAINT_SCHEMA AND r.CONSTRAINT_NAME = t.CONSTRAINT_NAME AND r.TABLE_NAME = t.TABLE_NAME) AS R_CONSTRAINT_NAME,
       'ENABLED' AS STATUS
FROM information_schema.TABLE_CONSTRAINTS t
WHERE t.CONSTRAINT_SCHEMA NOT IN ('information_schema', 'mysql', 'performance_schema', 'sys');

CREATE OR REPLACE SQL SECURITY INVOKER VIEW ALL_CONS_COLUMNS AS
SELECT UPPER(k.CONSTRAINT_SCHEMA) AS OWNER,
       CASE WHEN k.CONSTRAINT_NAME = 'PRIMARY' THEN CONCAT('PK_', UPPER(k.TABLE_NAME)) ELSE UPPER(k.CONSTRAINT_NAME) END AS CONSTRAINT_NAME,
       UPPER(k.TABLE_NAME) AS TABLE_NAME, UPPER(k.COLUMN_NAME) AS COLUMN_NAME, k.ORDINAL_POSITION AS POSITION
FROM information_schema.KEY_COLUMN_USAGE k
WHERE k.CONSTRAINT_SCHEMA NOT IN ('information_schema', 'mysql', 'performance_schema', 'sys');

-- Privileges of the reading user: MariaDB's grants on whole databases and on single tables.
CREATE OR REPLACE SQL SECURITY INVOKER VIEW ALL_TAB_PRIVS AS
SELECT 'SYSTEM' AS GRANTOR, UPPER(SUBSTRING_INDEX(SUBSTRING(GRANTEE, 2), '''', 1)) AS GRANTEE,
       UPPER(TABLE_SCHEMA) AS TABLE_SCHEMA, CAST(NULL AS CHAR(64)) AS TABLE_NAME, PRIVILEGE_TYPE AS PRIVILEGE
FROM information_schema.SCHEMA_PRIVILEGES
UNION ALL
SELECT 'SYSTEM', UPPER(SUBSTRING_INDEX(SUBSTRING(GRANTEE, 2), '''', 1)), UPPER(TABLE_SCHEMA), UPPER(TABLE_NAME), PRIVILEGE_TYPE
FROM information_schema.TABLE_PRIVILEGES;

-- Session statistics: MariaDB keeps no open cursors (the stand-in reads each result whole), so the
-- nearest figure is the number of prepared statements, with its limit as open_cursors.
CREATE OR REPLACE SQL SECURITY INVOKER VIEW V$STATNAME AS
SELECT 1 AS `STATISTIC#`, 'opened cursors current' AS NAME;

CREATE OR REPLACE SQL SECURITY INVOKER VIEW V$SESSTAT AS
SELECT CONNECTION_ID() AS SID, 1 AS `STATISTIC#`, CAST(VARIABLE_VALUE AS DECIMAL(20)) AS VALUE
FROM information_schema.GLOBAL_STATUS WHERE VARIABLE_NAME = 'PREPARED_STMT_COUNT';

CREATE OR REPLACE SQL SECURITY INVOKER VIEW V$MYSTAT AS
SELECT SID, `STATISTIC#`, VALUE FROM V$SESSTAT;

CREATE OR REPLACE SQL SECURITY INVOKER VIEW V$PARAMETER AS
SELECT LOWER(VARIABLE_NAME) AS NAME, VARIABLE_VALUE AS VALUE FROM information_schema.GLOBAL_VARIABLES
UNION ALL
SELECT 'open_cursors', VARIABLE_VALUE FROM information_schema.GLOBAL_VARIABLES WHERE VARIABLE_NAME = 'MAX_PREPARED_STMT_COUNT';

-- Row locks held by open transactions (InnoDB), by the object they lock (needs the PROCESS privilege,
-- which stubs/setup-databases.sh grants).
CREATE OR REPLACE SQL SECURITY INVOKER VIEW V$LOCKED_OBJECT AS
SELECT CRC32(CONCAT(UPPER(TRIM(BOTH '`' FROM SUBSTRING_INDEX(l.LOCK_TABLE, '.', 1))), '.',
                    UPPER(TRIM(BOTH '`' FROM SUBSTRING_INDEX(l.LOCK_TABLE, '.', -1))))) AS OBJECT_ID,
       x.TRX_MYSQL_THREAD_ID AS SESSION_ID, CAST(NULL AS CHAR(64)) AS ORACLE_USERNAME,
       CAST(NULL AS CHAR(64)) AS OS_USER_NAME, CASE l.LOCK_MODE WHEN 'X' THEN 3 ELSE 2 END AS LOCKED_MODE
FROM information_schema.INNODB_LOCKS l JOIN information_schema.INNODB_TRX x ON x.TRX_ID = l.LOCK_TRX_ID;
