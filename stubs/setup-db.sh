#!/usr/bin/env bash
# Stand-in for the Oracle server: starts this machine's PostgreSQL 15, creates the role and the
# database of the login EG_DB_LOGIN ('user\password\database', default 'egdbmgr\egdbmgr\egdb'),
# applies stubs/oracle_compat.sql and, when the template tables are missing, db/schema.sql.
# Running it again does no harm; with --new it drops the database first. Prints the login to use.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
login=${EG_DB_LOGIN:-'egdbmgr\egdbmgr\egdb'}
IFS='\' read -r user pw db <<< "$login"

[ -d /etc/postgresql/15/main ] || pg_createcluster 15 main > /dev/null
pg_ctlcluster 15 main status > /dev/null 2>&1 || pg_ctlcluster 15 main start

as_postgres() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtA "$@"; }
for i in $(seq 1 30); do as_postgres -c 'select 1' > /dev/null 2>&1 && break; sleep 1; done
if [ -z "$(as_postgres -c "select 1 from pg_roles where rolname = '$user'")" ]; then
    as_postgres -c "create role \"$user\" login password '$pw'"
fi
if [ "${1:-}" = "--new" ]; then
    as_postgres -c "drop database if exists \"$db\""
fi
if [ -z "$(as_postgres -c "select 1 from pg_database where datname = '$db'")" ]; then
    as_postgres -c "create database \"$db\" owner \"$user\""
fi

as_login() { PGPASSWORD="$pw" psql -h "${EG_PG_HOST:-localhost}" -U "$user" -d "$db" -v ON_ERROR_STOP=1 -qtA "$@"; }
as_login -f "$here/oracle_compat.sql"
if [ -z "$(as_login -c "select to_regclass('oosa_well_hdr')")" ]; then
    as_login -f "$here/../db/schema.sql"
fi
echo "$login"
