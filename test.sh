#!/usr/bin/env bash
# Installs what is missing, builds every project, starts PostgreSQL and the SQL Server stand-in,
# runs the tests under Mono and Xvfb, and prints a last line "N passed, N failed".
set -u
cd "$(dirname "$0")"
ROOT=$(pwd)
export MONO_IOMAP=all
export LANG=en_GB.UTF-8
export MONO_REGISTRY_PATH=$ROOT/.run/registry
RUNNER=$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
OUT=$ROOT/tests/TISOffice.Tests/bin/Debug

fail() { echo "$1"; echo "0 passed, 1 failed"; exit 1; }

# The tests run on databases made anew from DBScripts.
./start.sh reset >/dev/null 2>&1
./start.sh prepare || fail "prepare failed"
dotnet build tests/TISOffice.Tests/TISOffice.Tests.csproj -nologo -v q -clp:NoSummary || fail "test build failed"
[ -f "$RUNNER" ] || fail "xunit runner missing"

log=$(mktemp)
# No app domain of the runner's own: Mono can crash unloading one after the last test, before the summary.
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$RUNNER" "$OUT/TISOffice.Tests.dll" -noshadow -parallel none -appdomains denied 2>&1 | tee "$log"
./start.sh stop >/dev/null 2>&1
line=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" "$log" | tail -1)
[ -n "$line" ] || fail "no test summary"
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$line")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$line")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$line")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$line")
failed=$((failed + errors))
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$failed" -eq 0 ]
