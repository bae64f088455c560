#!/bin/bash
# Sets up the databases that stand in for the program's Oracle databases (see stubs/OracleClient): starts
# MariaDB on 127.0.0.1:3306 with lower_case_table_names=1 if it is not running, makes the accounts and
# databases rcm/rcm (RCM) and melradex/melradex (MELRADEX), and loads the Oracle stand-in's setup SQL
# (TO_DATE, data-dictionary views) into both, BeaconRCM/rcm_schema.sql into rcm and
# stubs/MELRADEX/melradex_schema.sql into melradex. Run as root; safe to run again (schemas are loaded
# only into an empty database; "--reset" drops both databases first). Installs nothing (mariadb-server
# comes from apt).
set -euo pipefail
cd "$(dirname "$0")/.."

sql() { mariadb --protocol=socket -uroot "$@"; }
alive() { mariadb-admin --protocol=socket -uroot ping >/dev/null 2>&1; }

conf=/etc/mysql/mariadb.conf.d/90-beacon.cnf
if [ ! -f "$conf" ]; then
  printf '[mysqld]\nlower_case_table_names = 1\nbind-address = 127.0.0.1\nport = 3306\n' > "$conf"
fi
if alive && [ "$(sql -N -e 'SELECT @@lower_case_table_names')" != "1" ]; then
  mariadb-admin --protocol=socket -uroot shutdown
  while alive; do sleep 1; done
fi
if ! alive; then
  if [ ! -d /var/lib/mysql/mysql ]; then
    mariadb-install-db --user=mysql --datadir=/var/lib/mysql >/dev/null
  fi
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  service mariadb start >/dev/null 2>&1 || (mysqld_safe --user=mysql >/dev/null 2>&1 &)
  for _ in $(seq 60); do alive && break; sleep 1; done
  alive || { echo "MariaDB did not start" >&2; exit 1; }
fi

for db in rcm melradex; do
  if [ "${1:-}" = "--reset" ]; then sql -e "DROP DATABASE IF EXISTS $db"; fi
  sql -e "CREATE DATABASE IF NOT EXISTS $db;
    CREATE USER IF NOT EXISTS '$db'@'localhost' IDENTIFIED BY '$db';
    CREATE USER IF NOT EXISTS '$db'@'%' IDENTIFIED BY '$db';
    GRANT ALL ON $db.* TO '$db'@'localhost';
    GRANT ALL ON $db.* TO '$db'@'%';
    GRANT PROCESS ON *.* TO '$db'@'localhost';
    GRANT PROCESS ON *.* TO '$db'@'%';"
  sql "$db" < stubs/OracleClient/setup.sql
done

# A schema is loaded only into a database that has no tables yet, so data already there stays.
load() {
  local db=$1 file=$2
  [ -f "$file" ] || { echo "skipped $file (not present)"; return; }
  local n
  n=$(sql -N -e "SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA='$db' AND TABLE_TYPE='BASE TABLE' AND TABLE_NAME <> 'ora_disabled_triggers'")
  if [ "$n" = "0" ]; then
    sql --init-command="SET sql_mode=ORACLE" "$db" < "$file"
    echo "loaded $file into $db"
  fi
}
load rcm BeaconRCM/rcm_schema.sql
load melradex stubs/MELRADEX/melradex_schema.sql
echo "databases ready: rcm, melradex on 127.0.0.1:3306"
