#!/usr/bin/env bash
# Starts MariaDB when it is not running, sets up the web-admin database, builds the site and
# serves it on http://127.0.0.1:8080 (nginx in front of fastcgi-mono-server4) until stopped.
set -e
cd "$(dirname "$0")"
root=$(pwd)

if ! mariadb-admin ping >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql: /run/mysqld
    mariadbd --user=mysql --bind-address=127.0.0.1 >/dev/null 2>&1 &
    until mariadb-admin ping >/dev/null 2>&1; do sleep 1; done
fi
mariadb -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS webadmin;
CREATE USER IF NOT EXISTS 'webadmin'@'%' IDENTIFIED BY 'webadmin';
GRANT ALL ON webadmin.* TO 'webadmin'@'%';
SQL
mariadb -uroot webadmin < db/schema.sql

dotnet build src -nologo -v q

run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $run;
    fastcgi_temp_path $run;
    proxy_temp_path $run;
    uwsgi_temp_path $run;
    scgi_temp_path $run;
    server {
        listen 127.0.0.1:8080;
        root $root/src;
        location / {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null' EXIT
trap exit INT TERM
fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9000 &
nginx -c "$run/nginx.conf" -g 'daemon off;' &
echo "Serving http://127.0.0.1:8080/ (Ctrl+C stops)"
wait
