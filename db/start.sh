#!/usr/bin/env bash
# Starts MariaDB on 127.0.0.1:3306 (data in $NTF_DB_DIR, outside the repo) and loads db/schema.sql
# into database ntf. Safe to run again while it is up.
set -e
cd "$(dirname "$0")"
DATA=${NTF_DB_DIR:-/tmp/ntf-mariadb}
SOCK=$DATA.sock
command -v mariadbd >/dev/null || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null; }
if ! mariadb-admin --socket="$SOCK" ping >/dev/null 2>&1; then
    [ -d "$DATA/mysql" ] || mariadb-install-db --user=root --datadir="$DATA" >"$DATA.log" 2>&1
    mariadbd --user=root --datadir="$DATA" --socket="$SOCK" --bind-address=127.0.0.1 --port=3306 \
        --skip-name-resolve >>"$DATA.log" 2>&1 &
    for i in $(seq 30); do mariadb-admin --socket="$SOCK" ping >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb --socket="$SOCK" -e "CREATE DATABASE IF NOT EXISTS ntf;
    CREATE USER IF NOT EXISTS ntf@'127.0.0.1' IDENTIFIED BY 'ntf'; GRANT ALL ON ntf.* TO ntf@'127.0.0.1';"
mariadb --socket="$SOCK" ntf <schema.sql
