#!/usr/bin/env bash
# Starts the shop: builds if needed, creates the databases from the schema when they are missing,
# starts the stand-ins, fastcgi-mono-server4 and nginx on loopback, and prints the URL. ./stop.sh stops them.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
WEB=$ROOT/FenbeNor.Web
STATE=$ROOT/run/.state
PORT=${SHOP_PORT:-8090}
FCGI=${SHOP_FCGI_PORT:-9090}
mkdir -p "$STATE"

if [ ! -f "$WEB/bin/FenbeNor.Web.dll" ] || [ -n "$(find "$ROOT"/FenbeNor.*/src "$ROOT"/stubs -newer "$WEB/bin/FenbeNor.Web.dll" -name '*.cs' -print -quit)" ]; then
  dotnet build "$ROOT/FenbeNor.slnx" -nologo -v q
fi

# A fresh database means a fresh install: the setup wizard runs again.
if [ ! -f "$WEB/Data/Shop.mdb" ]; then
  sqlite3 "$WEB/Data/Shop.mdb" < "$WEB/Data/Shop.sql"
  sed -i 's|<add key="Inited" value="[^"]*" />|<add key="Inited" value="0" />|' "$WEB/Web.config"
fi
[ -f "$WEB/Data/Stat.mdb" ] || sqlite3 "$WEB/Data/Stat.mdb" < "$WEB/Data/Stat.sql"
# The Dvbbs forum database, used once Web.config's BbsDataBasePath names it (Data\Bbs.mdb).
[ -f "$WEB/Data/Bbs.mdb" ] || sqlite3 "$WEB/Data/Bbs.mdb" < "$WEB/Data/Bbs.sql"
# The media library's folder (SFile.UploadFilePath): the logo download in the site settings writes into it.
mkdir -p "$WEB/UploadFile"

"$ROOT/stop.sh" >/dev/null 2>&1 || true

# The stand-ins for the outside servers (stubs/, README "Stand-ins"), listening before the first request,
# when the application starts its timer and the timer runs its tasks at once:
# - the licence and update server at Web.config's UpdateServer (a loopback address). It refuses the licence,
#   which closes the admin pages; SHOP_LICENCE=0 leaves it off, so the check goes unanswered (IsValid 0).
# - the SMTP server on SHOP_SMTP_PORT (2525, the port of the seed's SMTP settings); SHOP_SMTP=0 leaves it off.
standin() { # name port script args...
  local name=$1 port=$2 script=$3; shift 3
  nohup python3 "$ROOT/stubs/$script" --port "$port" "$@" > "$STATE/$name.out" 2>&1 &
  echo $! > "$STATE/$name.pid"
  for i in $(seq 1 50); do (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done
  kill -0 "$(cat "$STATE/$name.pid")" 2>/dev/null || echo "$name stand-in did not start (port $port taken?)" >&2
}
UPDATE=$(sed -n 's|.*<add key="UpdateServer" value="\([^"]*\)".*|\1|p' "$WEB/Web.config")
if [ "${SHOP_LICENCE:-1}" != 0 ] && [[ $UPDATE =~ ^http://(127\.0\.0\.1|localhost)(:([0-9]+))?(/|$) ]]; then
  standin licence "${BASH_REMATCH[3]:-80}" UpdateServer/update_server.py --log "$STATE/licence.log"
fi
if [ "${SHOP_SMTP:-1}" != 0 ]; then
  standin smtp "${SHOP_SMTP_PORT:-2525}" Smtp/smtp_server.py --log "$STATE/smtp.log" --mail "$STATE/mail.log"
fi

# The server runs with the unhandled-exception policy of .NET 1.x, which the code's background threads
# (CYVORIATimer's tasks, Submit) were written for: a failing thread ends, not the whole server.
cp /usr/lib/mono/4.5/fastcgi-mono-server4.exe "$STATE/"
cat > "$STATE/fastcgi-mono-server4.exe.config" <<'CONFIG'
<?xml version="1.0" encoding="utf-8"?>
<configuration>
  <dllmap dll="fpm_helper" target="libfpm_helper.so"/>
  <runtime><legacyUnhandledExceptionPolicy enabled="1"/></runtime>
</configuration>
CONFIG
MONO_IOMAP=all nohup mono "$STATE/fastcgi-mono-server4.exe" /applications=/:"$WEB" /socket=tcp:127.0.0.1:$FCGI \
  /logfile="$STATE/fastcgi.log" /loglevels=Standard > "$STATE/fastcgi.out" 2>&1 &
echo $! > "$STATE/fastcgi.pid"

sed -e "s/@PORT@/$PORT/" -e "s/@FCGI@/$FCGI/" "$ROOT/run/nginx.conf" > "$STATE/nginx.conf"
nginx -p "$ROOT/run/" -c "$STATE/nginx.conf" -e "$STATE/nginx-error.log"

for i in $(seq 1 60); do
  case "$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$PORT/ValiDateCode.aspx")" in
    000|502|503|504) ;;
    *) break ;;
  esac
  sleep 1
done
echo "http://127.0.0.1:$PORT/"
