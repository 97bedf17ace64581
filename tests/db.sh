#!/usr/bin/env bash
# Starts MariaDB on this machine (if it is not running) and creates the test database and user.
set -euo pipefail
if ! mysqladmin ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql >/dev/null
  (mysqld_safe --user=mysql >/dev/null 2>&1 &)
  for i in $(seq 1 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
# LetterStore's plain table (src/letterstore.sql) in its database, whose name is a hidden default
# (DbSettings.databaseName): the hidden-string stand-in gives it as its id's digits.
mysql -uroot -e 'CREATE DATABASE IF NOT EXISTS `206007364`'
mysql -uroot 206007364 < "$(dirname "$0")/../src/letterstore.sql"
mysql -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS gateway;
CREATE USER IF NOT EXISTS 'tester'@'localhost' IDENTIFIED BY 'tester';
CREATE USER IF NOT EXISTS 'tester'@'127.0.0.1' IDENTIFIED BY 'tester';
GRANT ALL ON *.* TO 'tester'@'localhost';
GRANT ALL ON *.* TO 'tester'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL
# The gateway's tables (the Gateway creates nextsmsstatus itself).
mysql -uroot gateway < "$(dirname "$0")/../src/gateway.sql"
