#!/bin/bash
# Installs what is missing, builds, and starts everything: PostgreSQL (var/pg), the SQL Server
# stand-in (stubs/SqlServer) with db/ loaded, the SMTP sink, fastcgi-mono-server4 and nginx.
# FRESH=1 drops the database and loads db/ again. Files the site writes land in var/.
set -e
ROOT="$(cd "$(dirname "$0")" && pwd)"
cd "$ROOT"
VAR="$ROOT/var"
mkdir -p "$VAR/log"
exec 9>"$VAR/start.lock"; flock 9

# 1. Install
missing=""
for p in mono-devel mono-fastcgi-server4 nginx-light postgresql; do
	dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
	apt-get update -qq
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >"$VAR/log/apt.log"
fi

# 2. Build
dotnet build src/ExchangeAdmin.csproj -c Release -nologo -v q
dotnet build stubs/SqlServer/SqlServer.csproj -c Release -nologo -v q -o "$VAR/standin"

# 3. Stop what an earlier start left running
for f in "$VAR"/*.pid; do
	[ -f "$f" ] && kill "$(cat "$f")" 2>/dev/null || true
	rm -f "$f"
done
[ -f "$VAR/nginx/nginx.pid" ] && kill "$(cat "$VAR/nginx/nginx.pid")" 2>/dev/null || true
sleep 1

wait_port() {
	for i in $(seq 1 120); do
		(exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0
		sleep 0.5
	done
	echo "port $1 did not open" >&2; return 1
}

# 4. PostgreSQL: a cluster of the project's own, run as the postgres user
PG=/usr/lib/postgresql/15/bin
PGDIR="$VAR/pg"
if ! runuser -u postgres -- test -x "$VAR"; then
	# the postgres user can't reach var/ here: keep the cluster in a folder it can reach
	PGDIR="/var/tmp/exchangeadmin-pg-$(echo "$ROOT" | md5sum | cut -c1-8)"
fi
mkdir -p "$PGDIR"; chown postgres "$PGDIR"
if [ ! -f "$PGDIR/data/PG_VERSION" ]; then
	runuser -u postgres -- "$PG/initdb" -D "$PGDIR/data" --auth=trust -U postgres >"$VAR/log/initdb.log"
	FRESH=1
fi
runuser -u postgres -- "$PG/pg_ctl" -D "$PGDIR/data" -l "$PGDIR/postgres.log" -w stop -m fast >/dev/null 2>&1 || true
runuser -u postgres -- "$PG/pg_ctl" -D "$PGDIR/data" -l "$PGDIR/postgres.log" -w \
	-o "-p 5433 -k $PGDIR -c listen_addresses=127.0.0.1" start </dev/null >/dev/null 2>&1 9>&-
if [ "$FRESH" = "1" ]; then
	runuser -u postgres -- "$PG/psql" -h 127.0.0.1 -p 5433 -U postgres -q -c "DROP DATABASE IF EXISTS exchangeadmin" postgres
fi

# 5. The SQL Server stand-in, then db/ loaded through it
cd "$VAR/standin"
nohup dotnet SqlServer.dll </dev/null >"$VAR/log/standin.log" 2>&1 9>&- &
echo $! >"$VAR/standin.pid"
cd "$ROOT"
wait_port 1433
if [ "$FRESH" = "1" ]; then
	(cd "$VAR/standin" && dotnet SqlServer.dll load "$ROOT"/db/*.sql </dev/null)
fi

# 6. The SMTP sink: every mail the site sends is printed to var/log/mail.log
nohup python3 -u -m smtpd -n -c DebuggingServer 127.0.0.1:25 </dev/null >>"$VAR/log/mail.log" 2>&1 9>&- &
echo $! >"$VAR/smtp.pid"

# 7. The site: fastcgi-mono-server4 (working directory var/, where written files land) and nginx
cd "$VAR"
nohup fastcgi-mono-server4 --applications=/ExchangeAdmin:"$ROOT/site" \
	--socket=tcp:127.0.0.1:9000 </dev/null >"$VAR/log/fastcgi.log" 2>&1 9>&- &
echo $! >"$VAR/fastcgi.pid"
cd "$ROOT"
mkdir -p "$VAR/nginx"
cat >"$VAR/nginx/nginx.conf" <<CONF
user root;
worker_processes 1;
pid $VAR/nginx/nginx.pid;
error_log $VAR/log/nginx-error.log;
events { worker_connections 64; }
http {
	access_log $VAR/log/nginx-access.log;
	client_body_temp_path $VAR/nginx/body;
	fastcgi_temp_path $VAR/nginx/fastcgi;
	proxy_temp_path $VAR/nginx/proxy;
	uwsgi_temp_path $VAR/nginx/uwsgi;
	scgi_temp_path $VAR/nginx/scgi;
	server {
		listen 127.0.0.1:8080;
		root $ROOT/site;
		location /ExchangeAdmin/ {
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_pass 127.0.0.1:9000;
		}
	}
}
CONF
nginx -c "$VAR/nginx/nginx.conf" -p "$VAR/nginx" </dev/null >/dev/null 2>&1 9>&-
wait_port 9000
wait_port 8080
URL=http://127.0.0.1:8080/ExchangeAdmin/exchangeLogin/login.aspx
for i in $(seq 1 60); do
	curl -s -o /dev/null -w '%{http_code}' "$URL" | grep -q 200 && break
	sleep 1
done
echo "Started: $URL"
echo "Admin login: admin / admin123"
