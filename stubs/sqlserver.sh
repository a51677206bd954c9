#!/usr/bin/env bash
# SQL Server stand-in for the tests (not part of the library). "start": a PostgreSQL 15 cluster of its
# own in $SQLSERVER_DIR, the database and its login role, prelude.sql, db/*.sql, the ERP stand-in erp.sql and then the files given
# after "start" (the tests' fixture) loaded in order, and the TDS stand-in (stubs/SqlServerStandIn) on 127.0.0.1,$SQLSERVER_PORT; "stop" ends both.
set -euo pipefail
cd "$(dirname "$0")/.."
root=$PWD
: "${SQLSERVER_PORT:=1433}" "${SQLSERVER_DB:=SELVARO}" "${SQLSERVER_USER:=MSWapp}" "${SQLSERVER_PASSWORD:=Selvaro.1}"
: "${SQLSERVER_DIR:=/tmp/selvaro-sqlserver}" "${SQLSERVER_PGPORT:=54330}"
bin=/usr/lib/postgresql/15/bin dir=$SQLSERVER_DIR
if [ "$(id -u)" = 0 ]; then super=postgres; else super=$(id -un); fi
as_pg() { (cd / && if [ "$super" = postgres ]; then runuser -u postgres -- "$@"; else "$@"; fi); }
psql_() { as_pg "$bin/psql" -h "$dir/sock" -p "$SQLSERVER_PGPORT" -U "$super" -v ON_ERROR_STOP=1 -q "$@"; }

stop() {
    if [ -f "$dir/standin.pid" ]; then
        pid=$(cat "$dir/standin.pid"); kill "$pid" 2>/dev/null || true
        for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
        rm -f "$dir/standin.pid"
    fi
    if [ -f "$dir/data/postmaster.pid" ]; then as_pg "$bin/pg_ctl" -D "$dir/data" -m fast -w stop >/dev/null; fi
}

start() {
    stop
    out=$(dotnet build "$root/stubs/SqlServerStandIn" -c Release -nologo -v q 2>&1) || { echo "$out" >&2; exit 1; }
    rm -rf "$dir/data" "$dir/sock"; mkdir -p "$dir/sock"; [ "$super" = postgres ] && chown -R postgres "$dir"
    as_pg "$bin/initdb" -D "$dir/data" -U "$super" -A peer -E UTF8 --locale=C.UTF-8 >/dev/null
    printf 'local all %s peer\nlocal all all scram-sha-256\n' "$super" >"$dir/data/pg_hba.conf"
    as_pg "$bin/pg_ctl" -D "$dir/data" -l "$dir/postgres.log" -w -o "-c listen_addresses= -k $dir/sock -p $SQLSERVER_PGPORT" start >/dev/null
    psql_ -d postgres -v user="$SQLSERVER_USER" -v pass="$SQLSERVER_PASSWORD" -v db="$SQLSERVER_DB" <<'SQL'
CREATE ROLE :"user" LOGIN PASSWORD :'pass';
CREATE DATABASE :"db" OWNER :"user";
ALTER DATABASE :"db" SET search_path = dbo, public;
SQL
    for f in "$root/stubs/SqlServerStandIn/prelude.sql" $(ls "$root"/db/*.sql 2>/dev/null | LC_ALL=C sort) "$root/stubs/erp.sql" "$@"; do
        psql_ -d "$SQLSERVER_DB" -c "SET ROLE \"$SQLSERVER_USER\"" -f - <"$f" || { echo "sqlserver.sh: loading $f failed" >&2; exit 1; }
    done
    SQLSERVER_PG="Host=$dir/sock;Port=$SQLSERVER_PGPORT" SQLSERVER_PORT=$SQLSERVER_PORT \
        nohup dotnet "$root/stubs/SqlServerStandIn/bin/Release/net10.0/SqlServerStandIn.dll" >"$dir/standin.log" 2>&1 &
    echo $! >"$dir/standin.pid"
    for _ in $(seq 100); do
        kill -0 "$(cat "$dir/standin.pid")" 2>/dev/null || break
        if grep -q listening "$dir/standin.log"; then echo "SQL Server stand-in on 127.0.0.1,$SQLSERVER_PORT"; return; fi
        sleep 0.2
    done
    cat "$dir/standin.log" >&2; echo "sqlserver.sh: the stand-in did not start" >&2; exit 1
}

case "${1:-}" in
    start) shift; start "$@" ;;
    stop) stop ;;
    *) echo "usage: $0 start [file.sql ...]|stop" >&2; exit 2 ;;
esac
