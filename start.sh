#!/bin/bash
# Builds ClassHub, makes its SQLite database from the shipped schema when there is none, and serves it
# on 127.0.0.1:PORT (first argument or $PORT, 8080 by default) through nginx and fastcgi-mono-server4
# (on 127.0.0.1:$FASTCGI_PORT, 9000 by default). Both run in the foreground; Ctrl-C ends both.
set -e
cd "$(dirname "$0")"
port=${1:-${PORT:-8080}}
fastcgi=${FASTCGI_PORT:-9000}
root=$PWD/src/ClassHub
dotnet build "$root/ClassHub.csproj"
[ -f "$root/App_Data/ClassHub.db" ] || sqlite3 "$root/App_Data/ClassHub.db" < "$root/App_Data/ClassHub.sql"
run=$(mktemp -d)
chmod 755 "$run"
sed "s|@RUN@|$run|g; s|@ROOT@|$root|; s|@PORT@|$port|; s|@FASTCGI@|$fastcgi|" nginx.conf > "$run/nginx.conf"
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
fastcgi-mono-server4 --applications=/:"$root" --socket=tcp:127.0.0.1:$fastcgi &
nginx -p "$run" -c "$run/nginx.conf" -g 'daemon off;' &
wait -n
