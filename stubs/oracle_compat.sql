-- Stand-in for the Oracle server: the dictionary views and functions that the project's Oracle SQL
-- uses, on PostgreSQL, with names upper-case as Oracle gives them. Applied by stubs/setup-db.sh.

CREATE OR REPLACE FUNCTION nvl(anycompatible, anycompatible) RETURNS anycompatible
    LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';

CREATE OR REPLACE FUNCTION instr(text, text) RETURNS integer
    LANGUAGE sql IMMUTABLE AS 'SELECT strpos($1, $2)';

CREATE OR REPLACE VIEW all_tables AS
    SELECT upper(schemaname) AS owner, upper(tablename) AS table_name
    FROM pg_tables WHERE schemaname NOT IN ('pg_catalog', 'information_schema');

CREATE OR REPLACE VIEW user_tables AS
    SELECT upper(tablename) AS table_name
    FROM pg_tables WHERE schemaname = current_schema();

CREATE OR REPLACE VIEW user_sequences AS
    SELECT upper(sequencename) AS sequence_name
    FROM pg_sequences WHERE schemaname = current_schema();

CREATE OR REPLACE VIEW all_objects AS
    SELECT upper(n.nspname) AS owner, upper(c.relname) AS object_name,
           CASE c.relkind WHEN 'v' THEN 'VIEW' WHEN 'S' THEN 'SEQUENCE' WHEN 'i' THEN 'INDEX' ELSE 'TABLE' END AS object_type
    FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
    WHERE n.nspname NOT IN ('pg_catalog', 'information_schema', 'pg_toast');

CREATE OR REPLACE VIEW all_tab_columns AS
    SELECT upper(table_schema) AS owner, upper(table_name) AS table_name, upper(column_name) AS column_name
    FROM information_schema.columns WHERE table_schema NOT IN ('pg_catalog', 'information_schema');

CREATE OR REPLACE VIEW all_constraints AS
    SELECT upper(table_schema) AS owner, upper(table_name) AS table_name,
           upper(constraint_name) AS constraint_name, constraint_type
    FROM information_schema.table_constraints WHERE table_schema NOT IN ('pg_catalog', 'information_schema');

CREATE OR REPLACE VIEW user_users AS
    SELECT upper(current_user) AS username, 'USERS' AS default_tablespace;
