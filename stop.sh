#!/usr/bin/env bash
# Stops what start.sh started: nginx, the server and the stand-ins.
cd "$(dirname "$0")"
STATE=$PWD/run/.state
for name in nginx fastcgi licence smtp; do
  if [ -f "$STATE/$name.pid" ]; then
    pid=$(cat "$STATE/$name.pid")
    kill "$pid" 2>/dev/null
    for i in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
    rm -f "$STATE/$name.pid"
  fi
done
exit 0
