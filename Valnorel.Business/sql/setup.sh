#!/usr/bin/env bash
# Run as root: starts PostgreSQL 15 and creates the role, the database and the tables that the
# connection string "Valnorel" in tests/App.config and examples/BookingDemo/App.config names.
set -euo pipefail
cd "$(dirname "$0")"
pg_ctlcluster 15 main status >/dev/null || pg_ctlcluster 15 main start
psql_admin() { su postgres -c "psql -v ON_ERROR_STOP=1 -tAc \"$1\""; }
[ "$(psql_admin "SELECT 1 FROM pg_roles WHERE rolname = 'valnorel'")" = 1 ] ||
  psql_admin "CREATE ROLE valnorel LOGIN PASSWORD 'valnorel'"
[ "$(psql_admin "SELECT 1 FROM pg_database WHERE datname = 'valnorel'")" = 1 ] ||
  psql_admin "CREATE DATABASE valnorel OWNER valnorel"
PGOPTIONS="-c client_min_messages=warning" PGPASSWORD=valnorel psql -v ON_ERROR_STOP=1 -q -h localhost -U valnorel -d valnorel -f schema.sql
