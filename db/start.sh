#!/usr/bin/env bash
# Starts the local MariaDB (stand-in for the SQL Server the code targets) and loads db/schema.sql and
# db/parts/*.sql into the database "backend" (user backend / backend on 127.0.0.1:3306).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
if ! mariadb-admin ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld 2>/dev/null || true
  (mariadbd-safe --user=mysql >/dev/null 2>&1 &)
  for i in $(seq 1 60); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb -e "CREATE DATABASE IF NOT EXISTS backend; CREATE USER IF NOT EXISTS 'backend'@'localhost' IDENTIFIED BY 'backend'; CREATE USER IF NOT EXISTS 'backend'@'127.0.0.1' IDENTIFIED BY 'backend'; GRANT ALL ON *.* TO 'backend'@'localhost'; GRANT ALL ON *.* TO 'backend'@'127.0.0.1'; FLUSH PRIVILEGES;"
# The concatenations the ADODB stand-in translates from FOR XML PATH have no length cap on SQL Server.
mariadb -e "SET GLOBAL group_concat_max_len = 4294967295;"
for f in "$here/schema.sql" "$here"/parts/*.sql; do
  [ -f "$f" ] && mariadb backend < "$f"
done
exit 0
