#!/usr/bin/env bash
# ./site.sh start  builds the site, makes src/App_Data/publisher.db from schema.sql when it is
#                  missing, and serves it on http://127.0.0.1:8471/ until Ctrl-C.
# ./site.sh test   the same on a fresh database and mailbox, then runs the tests and stops.
# Mail goes to aiosmtpd on 127.0.0.1:8473 and lands in run/mail (a Maildir).
set -euo pipefail
ROOT="$(cd "$(dirname "$0")" && pwd)"
SRC="$ROOT/src"
RUN="$ROOT/run"
HTTP_PORT=8471 FASTCGI_PORT=8472 SMTP_PORT=8473
DB="$SRC/App_Data/publisher.db"
PIDS=()

stop() {
    for pid in "${PIDS[@]}"; do kill "$pid" 2>/dev/null || true; done
    wait 2>/dev/null || true
}

wait_for_port() {
    for _ in $(seq 1 60); do
        (echo > "/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
        sleep 1
    done
    echo "nothing listens on port $1" >&2
    return 1
}

start() {
    dotnet build "$ROOT/tests/FenviTec.Publisher.UI.Web.Tests.csproj" -nologo -v q
    mkdir -p "$SRC/Assets/sounds"
    [ -f "$DB" ] || sqlite3 "$DB" < "$SRC/App_Data/schema.sql"
    printf '<appSettings>\n  <add key="App_Path" value="%s" />\n</appSettings>\n' "$SRC" > "$SRC/AppPath.config"
    sed -e "s|@RUN@|$RUN|g; s|@SRC@|$SRC|g; s|@HTTP_PORT@|$HTTP_PORT|; s|@FASTCGI_PORT@|$FASTCGI_PORT|" \
        "$ROOT/nginx.conf" > "$RUN/nginx.conf"
    trap stop EXIT
    /usr/bin/python3 -m aiosmtpd -n -l "127.0.0.1:$SMTP_PORT" -c aiosmtpd.handlers.Mailbox "$RUN/mail" &
    PIDS+=($!)
    fastcgi-mono-server4 "/applications=/:$SRC" "/socket=tcp:127.0.0.1:$FASTCGI_PORT" > "$RUN/fastcgi.log" 2>&1 &
    PIDS+=($!)
    nginx -c "$RUN/nginx.conf" -p "$RUN" &
    PIDS+=($!)
    wait_for_port "$SMTP_PORT"
    wait_for_port "$FASTCGI_PORT"
    wait_for_port "$HTTP_PORT"
}

case "${1:-}" in
    start)
        mkdir -p "$RUN"
        start
        echo "The site is at http://127.0.0.1:$HTTP_PORT/ (admin / changeme). Ctrl-C stops it."
        wait
        ;;
    test)
        rm -rf "$RUN" "$DB"
        mkdir -p "$RUN"
        start
        SITE_URL="http://127.0.0.1:$HTTP_PORT/" SITE_MAILDIR="$RUN/mail" SITE_DB="$DB" \
            dotnet test "$ROOT/tests/FenviTec.Publisher.UI.Web.Tests.csproj" -nologo --no-build
        ;;
    *)
        echo "usage: $0 start|test" >&2
        exit 2
        ;;
esac
