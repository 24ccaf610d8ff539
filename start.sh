#!/bin/bash
# Starts 店號設定: MariaDB with db/ECR.sql loaded, the build, and fastcgi-mono-server4 behind nginx on
# http://127.0.0.1:8080. Run as root; safe to run again (it ends its own earlier run first).
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
mkdir -p "$RUN"

if ! mysqladmin ping --silent > /dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    mysqld_safe > "$RUN/mysqld.log" 2>&1 &
    until mysqladmin ping --silent > /dev/null 2>&1; do sleep 1; done
fi
mysql < db/ECR.sql

dotnet build src/Source/ECR.csproj -nologo -v q

for pid in "$RUN"/*.pid; do
    [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null || true
    rm -f "$pid"
done
sleep 1

nohup fastcgi-mono-server4 /socket=tcp:127.0.0.1:9000 /applications=/:"$ROOT/src/Source" > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"

cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN/client_body;
    fastcgi_temp_path $RUN/fastcgi_temp;
    proxy_temp_path $RUN/proxy_temp;
    uwsgi_temp_path $RUN/uwsgi_temp;
    scgi_temp_path $RUN/scgi_temp;
    server {
        listen 127.0.0.1:8080;
        root $ROOT/src/Source;
        location / {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
CONF
nginx -c "$RUN/nginx.conf"

# The first request compiles the pages.
until curl -sf -o /dev/null http://127.0.0.1:8080/MainPage.aspx; do sleep 1; done
echo "店號設定: open http://127.0.0.1:8080/MainPage.aspx and sign in as admin"
