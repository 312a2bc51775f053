#!/bin/bash
# Stand-in for SQL Server: starts a PostgreSQL cluster of its own and the TDS stand-in in front of it.
#   service.sh start <pgport> <tdsport> <rundir>
#   service.sh stop <rundir>
#   service.sh script <rundir> <catalog> <file.sql>...
# Login accepted by the stand-in: $SQLSTANDIN_USER / $SQLSTANDIN_PASSWORD (default TISOffice / tisadmin).
set -e
HERE="$(cd "$(dirname "$0")" && pwd)"
PGBIN=/usr/lib/postgresql/15/bin
USER_NAME="${SQLSTANDIN_USER:-TISOffice}"
USER_PASS="${SQLSTANDIN_PASSWORD:-tisadmin}"
DLL="$HERE/bin/Release/SqlServerStandIn.dll"

as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }

build() {
	(
		flock 9
		if [ ! -f "$DLL" ] || [ -n "$(find "$HERE" -name '*.cs' -newer "$DLL" -not -path '*/obj/*' | head -1)" ]; then
			cd "$HERE" && dotnet build -c Release -nologo -v q -clp:NoSummary >&2 && touch "$DLL"
		fi
	) 9>"${TMPDIR:-/tmp}/sqlserver-standin-build.lock"
}

pgconn() { echo "Host=127.0.0.1;Port=$(cat "$1/pgport");Username=postgres;Database=tds;Pooling=false"; }

case "$1" in
start)
	PGPORT="$2"; TDSPORT="$3"; RUN="$(mkdir -p "$4" && cd "$4" && pwd)"
	if [ "$(id -u)" = 0 ]; then chown postgres "$RUN"; fi
	as_pg test -w "$RUN" || { echo "$RUN must be writable by the user postgres (and its parents searchable)" >&2; exit 1; }
	if [ ! -f "$RUN/pgdata/PG_VERSION" ]; then
		as_pg "$PGBIN/initdb" -D "$RUN/pgdata" -U postgres -A trust -E UTF8 --locale=C.UTF-8 >"$RUN/initdb.log" 2>&1 \
			|| { cat "$RUN/initdb.log" >&2; exit 1; }
	fi
	echo "$PGPORT" >"$RUN/pgport"
	if ! as_pg "$PGBIN/pg_ctl" -D "$RUN/pgdata" status >/dev/null 2>&1; then
		as_pg "$PGBIN/pg_ctl" -D "$RUN/pgdata" -l "$RUN/postgres.log" -w -o "-p $PGPORT -k /tmp -c listen_addresses=127.0.0.1 -c max_connections=300 -c synchronous_commit=off" start >/dev/null \
			|| { tail -20 "$RUN/postgres.log" >&2; exit 1; }
	fi
	head -1 "$RUN/pgdata/postmaster.pid" >"$RUN/postgres.pid"
	as_pg "$PGBIN/psql" -h 127.0.0.1 -p "$PGPORT" -U postgres -d postgres -tAc "SELECT 1 FROM pg_database WHERE datname='tds'" | grep -q 1 \
		|| as_pg "$PGBIN/createdb" -h 127.0.0.1 -p "$PGPORT" -U postgres tds
	build
	if [ -f "$RUN/standin.pid" ] && kill -0 "$(cat "$RUN/standin.pid")" 2>/dev/null; then kill "$(cat "$RUN/standin.pid")"; sleep 0.5; fi
	nohup dotnet "$DLL" --port "$TDSPORT" --pg "$(pgconn "$RUN")" --user "$USER_NAME" --password "$USER_PASS" >"$RUN/standin.log" 2>&1 &
	echo $! >"$RUN/standin.pid"
	for i in $(seq 1 150); do
		kill -0 "$(cat "$RUN/standin.pid")" 2>/dev/null || { cat "$RUN/standin.log" >&2; exit 1; }
		if grep -q "listening on" "$RUN/standin.log" 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/"$TDSPORT") 2>/dev/null; then exit 0; fi
		sleep 0.2
	done
	echo "stand-in did not start" >&2; exit 1
	;;
stop)
	RUN="$2"
	if [ -f "$RUN/standin.pid" ]; then kill "$(cat "$RUN/standin.pid")" 2>/dev/null || true; rm -f "$RUN/standin.pid"; fi
	if [ -f "$RUN/pgdata/PG_VERSION" ]; then as_pg "$PGBIN/pg_ctl" -D "$RUN/pgdata" -m fast -w stop >/dev/null 2>&1 || true; fi
	rm -f "$RUN/postgres.pid"
	;;
script)
	RUN="$2"; CAT="$3"; shift 3
	build
	dotnet "$DLL" --pg "$(pgconn "$RUN")" --script "$CAT" "$@"
	;;
*)
	echo "usage: $0 start <pgport> <tdsport> <rundir> | stop <rundir> | script <rundir> <catalog> <file.sql>..." >&2; exit 2
	;;
esac
