#!/usr/bin/env bash
# 启动本机 MariaDB，建库、建用户、建表，导出 MYSQL_CONNECTION_STRING，然后运行给定命令。
# 用法: db/start.sh COMMAND...（以 root 运行）
set -e
cd "$(dirname "$0")/.."
if ! command -v mariadbd >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
if ! mariadb-admin ping >/dev/null 2>&1; then
    service mariadb start
fi
mariadb -e "CREATE DATABASE IF NOT EXISTS subscribe CHARACTER SET utf8mb4;
    CREATE USER IF NOT EXISTS 'subscribe'@'localhost' IDENTIFIED BY 'subscribe';
    GRANT ALL ON subscribe.* TO 'subscribe'@'localhost';"
mariadb subscribe < db/subscribe_subscribe.sql
export MYSQL_CONNECTION_STRING="${MYSQL_CONNECTION_STRING:-Server=localhost;Database=subscribe;Uid=subscribe;Pwd=subscribe;}"
exec "$@"
