#!/usr/bin/env bash
# Builds, then serves the application on http://127.0.0.1:8080/ until stopped:
# nginx (nginx.conf) passes every request to fastcgi-mono-server4 on 127.0.0.1:9000.
set -e
root=$(cd "$(dirname "$0")" && pwd)
cd "$root"
dotnet build -nologo -v q
export MONO_EVENTLOG_TYPE="local:$root/eventlog"
run=$(mktemp -d)
fastcgi-mono-server4 --applications=/:"$root" --socket=tcp:127.0.0.1:9000 &
fcgi=$!
nginx -p "$run/" -c "$root/nginx.conf" &
web=$!
trap 'exit' INT TERM
trap 'kill $fcgi $web 2>/dev/null; wait; rm -rf "$run"' EXIT
wait -n
