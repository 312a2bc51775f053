#!/usr/bin/env bash
# Starts the program as a user would: builds if needed, starts PostgreSQL and the SQL Server stand-in,
# lays out TISOffice_HOME, writes the registry settings, creates the databases on the first run, and runs
# TISOffice.exe (under Xvfb when there is no display).
#   ./start.sh            build, prepare and run the program
#   ./start.sh upgrade    the same, but run the database upgrade tool
#   ./start.sh prepare    build and prepare only (used by test.sh)
#   ./start.sh stop       stop PostgreSQL and the stand-in
#   ./start.sh reset      stop them and drop the databases (the next start creates them again)
set -u
cd "$(dirname "$0")"
ROOT=$(pwd)
RUN=$ROOT/.run
HOME_DIR=$RUN/TISOffice_HOME
# PostgreSQL's cluster and the stand-in's files: a folder the user postgres can reach, wherever the checkout is.
SVC_RUN=${TMPDIR:-/tmp}/tisoffice-$(printf %s "$ROOT" | md5sum | cut -c1-8)
PGPORT=${PGPORT:-55432}
TDSPORT=${TDSPORT:-14330}
export MONO_IOMAP=all
# The program's dates are British (dd/MM/yyyy, as the seed and the settings write them).
export LANG=en_GB.UTF-8
export MONO_REGISTRY_PATH=$RUN/registry
mkdir -p "$RUN"

install_missing() {
	local need=()
	dpkg -s mono-complete >/dev/null 2>&1 || need+=(mono-complete)
	command -v xvfb-run >/dev/null 2>&1 || need+=(xvfb xauth)
	ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1 || need+=(postgresql)
	if [ ${#need[@]} -gt 0 ]; then
		apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
	fi
}

build() {
	dotnet build "$ROOT/005_SiemensQUARIREXFleet/TISOffice.csproj" -nologo -v q -clp:NoSummary &&
	dotnet build "$ROOT/006_UpgradeDatabase/UpgradeDatabase.csproj" -nologo -v q -clp:NoSummary &&
	dotnet build "$ROOT/stubs/EvaluationService/EvaluationService.csproj" -nologo -v q -clp:NoSummary
}

# TISOffice_HOME: Bin/ (MainWindow loads its pages by reflection from Bin/TISOffice.exe), resources, scripts.
layout() {
	mkdir -p "$HOME_DIR/Bin" "$HOME_DIR/Log"
	cp -f "$ROOT"/005_SiemensQUARIREXFleet/bin/Debug/*.{dll,exe} "$HOME_DIR/Bin/" 2>/dev/null
	cp -f "$ROOT"/006_UpgradeDatabase/bin/Debug/*.{dll,exe,config} "$HOME_DIR/Bin/" 2>/dev/null
	cp -f "$ROOT"/stubs/EvaluationService/bin/Debug/EvaluationService.exe* "$HOME_DIR/Bin/" 2>/dev/null
	# The upgrade tool reads Patch.xml and the 2.7.x script folders beside its exe, and copies them
	# into these folders of the install.
	cp -rf "$ROOT/006_UpgradeDatabase/DBScripts" "$HOME_DIR/Bin/"
	mkdir -p "$HOME_DIR/DBScripts/Phase 2.7" "$HOME_DIR/DBUpgrades/Application Upgrade/2.7"
	# The string resources (ResourcePath/LanguageFileName): the program's texts and the file viewer's
	# labels (002), which the program hands to ResourceHandlerXML under the same settings.
	mkdir -p "$HOME_DIR/Resources"
	awk -F= '!/^#/ && NF && !seen[$1]++' "$ROOT/005_SiemensQUARIREXFleet/Resources/TISOffice.txt" \
		"$ROOT/002_GenerateXMLStream/Resources/FileViewer.txt" > "$RUN/TISOffice.txt" &&
	resgen "$RUN/TISOffice.txt" "$HOME_DIR/Resources/TISOffice.resources" >/dev/null || return 1
	# English's language file (KT_LANGUAGE, LanguageFileName.<file code>.resources) is the same text.
	cp -f "$HOME_DIR/Resources/TISOffice.resources" "$HOME_DIR/Resources/TISOffice.en-GB.resources"
	[ -d "$ROOT/005_SiemensQUARIREXFleet/DBScripts" ] && cp -rf "$ROOT/005_SiemensQUARIREXFleet/DBScripts" "$HOME_DIR/"
	# The folders the settings and the code name: TempPath, the file viewer's XML, the default export,
	# import, retrieval and download folders; INF holds the fleet-data import's column layouts.
	mkdir -p "$HOME_DIR"/{Temp,XML,Export,Import,RFS,Download}
	[ -d "$ROOT/005_SiemensQUARIREXFleet/INF" ] && cp -rf "$ROOT/005_SiemensQUARIREXFleet/INF" "$HOME_DIR/"
	# Optiscan: the chart scanner's option texts and profile, with a copy per language.
	[ -d "$ROOT/005_SiemensQUARIREXFleet/Optiscan" ] && cp -rf "$ROOT/005_SiemensQUARIREXFleet/Optiscan" "$HOME_DIR/"
	icons || return 1
	return 0
}

# IconLocation (TISOffice_HOME/Icons): a blank placeholder for each image the code names, in the
# spelling it uses (the image loaders don't go through MONO_IOMAP); .ico files as icons, the others
# as PNG (the loaders look at the content).
icons() {
	python3 - "$ROOT/005_SiemensQUARIREXFleet/src" "$HOME_DIR/Icons" <<'PY'
import os, re, struct, sys, zlib
src, out = sys.argv[1:]
os.makedirs(out, exist_ok=True)
names = set()
for folder, _, files in os.walk(src):
	for f in files:
		if f.endswith(".cs"):
			text = open(os.path.join(folder, f), encoding="utf-8", errors="replace").read()
			# IconLocation, or a variable set to it, joined to one or more literals ("Icon-SV" + ".bmp").
			loc = "|".join(["IconLocation", r"GetIconLocation\(\)"] + re.findall(r'(\w+)\s*=\s*[^;=]*IconLocation(?:\(\))?\s*;', text))
			for lits in re.findall(r'(?:%s)\)*\s*\+\s*((?:@?"[^"]*"\s*\+\s*)*@?"[^"]+")' % loc, text):
				names.add("".join(re.findall(r'"([^"]*)"', lits)))
			# Language flags: IconLocation + language code + ".ICO" (English is the seeded language).
			names.update("ENG" + ext for ext in re.findall(r'IconLocation[^;]*\+\s*"(\.[Ii][Cc][Oo])"', text))
def chunk(kind, data):
	return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data) & 0xffffffff)
raw = b"".join(b"\0" + b"\xff" * 64 for _ in range(16))
png = b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", 16, 16, 8, 6, 0, 0, 0)) + chunk(b"IDAT", zlib.compress(raw)) + chunk(b"IEND", b"")
dib = struct.pack("<IiiHHIIiiII", 40, 16, 32, 1, 32, 0, 0, 0, 0, 0, 0) + b"\xff" * 1024 + b"\0" * 64
ico = struct.pack("<HHH", 0, 1, 1) + struct.pack("<BBBBHHII", 16, 16, 0, 0, 1, 32, len(dib), 22) + dib
for name in names:
	path = os.path.join(out, name)
	if not os.path.exists(path):
		open(path, "wb").write(ico if name.lower().endswith(".ico") else png)
PY
}

# The registry settings file (Windows .reg text) becomes Mono's registry files under $MONO_REGISTRY_PATH.
registry() {
	local reg=$ROOT/005_SiemensQUARIREXFleet/Settings/TISOffice.reg
	[ -f "$reg" ] || return 0
	python3 - "$reg" "$MONO_REGISTRY_PATH" "$HOME_DIR" "$TDSPORT" <<'PY'
import os, sys, re
from xml.sax.saxutils import escape
reg, root, home, port = sys.argv[1:]
keys, cur = {}, None
for line in open(reg, encoding="utf-8-sig"):
	line = line.strip()
	m = re.match(r"^\[HKEY_(LOCAL_MACHINE|CURRENT_USER)\\(.*)\]$", line)
	if m:
		hive = "LocalMachine" if m.group(1) == "LOCAL_MACHINE" else "CurrentUser"
		cur = keys.setdefault((hive, m.group(2)), {})
		continue
	m = re.match(r'^"([^"]*)"=(.*)$', line)
	if m and cur is not None:
		name, val = m.group(1), m.group(2)
		if val.startswith("dword:"):
			cur[name] = ("int", str(int(val[6:], 16)))
		else:
			val = val[1:-1].replace("\\\\", "\\").replace("@TISOFFICE_HOME@", home).replace("@TDSPORT@", port)
			cur[name] = ("string", val)
# Mono keeps HKEY_CURRENT_USER in the user's own folder (~/.mono/registry), whatever MONO_REGISTRY_PATH says.
for (hive, path), values in keys.items():
	d = os.path.join(root if hive == "LocalMachine" else os.path.expanduser("~/.mono/registry"), hive, *[p.lower() for p in path.split("\\")])
	os.makedirs(d, exist_ok=True)
	with open(os.path.join(d, "values.xml"), "w") as f:
		f.write("<values>\n")
		for n, (t, v) in sorted(values.items()):
			f.write('<value name="%s"\ntype="%s">%s</value>\n' % (escape(n, {'"': "&quot;"}), t, escape(v)))
		f.write("</values>\n")
PY
}

# PostgreSQL and the SQL Server stand-in; the databases are created through it on the first run.
services() {
	local svc=$ROOT/stubs/SqlServer/service.sh
	[ -x "$svc" ] || return 0
	"$svc" start "$PGPORT" "$TDSPORT" "$SVC_RUN" || return 1
	local scripts=$ROOT/005_SiemensQUARIREXFleet/DBScripts
	if [ ! -f "$SVC_RUN/databases.created" ] && [ -f "$scripts/create.list" ]; then
		# create.list: one line "CATALOG FILE.sql" per script, in order.
		while read -r cat file; do
			[ -n "$cat" ] || continue
			sed "s/@TDSPORT@/$TDSPORT/g; s#@TISOFFICE_HOME@#$HOME_DIR#g" "$scripts/$file" > "$SVC_RUN/script.sql" &&
			"$svc" script "$SVC_RUN" "$cat" "$SVC_RUN/script.sql" || return 1
		done < "$scripts/create.list"
		touch "$SVC_RUN/databases.created"
	fi
	# The evaluation service (stubs/EvaluationService) beside the stand-in, through the same settings.
	evaluation_stop
	nohup mono "$HOME_DIR/Bin/EvaluationService.exe" >"$SVC_RUN/evaluation.log" 2>&1 &
	echo $! >"$SVC_RUN/evaluation.pid"
}

evaluation_stop() {
	[ -f "$SVC_RUN/evaluation.pid" ] && kill "$(cat "$SVC_RUN/evaluation.pid")" 2>/dev/null
	rm -f "$SVC_RUN/evaluation.pid"
}

prepare() {
	install_missing && build && layout && registry && services
}

run_gui() {
	if [ -n "${DISPLAY:-}" ]; then "$@"; else xvfb-run -a -s "-screen 0 1280x1024x24" "$@"; fi
}

case "${1:-}" in
	stop)
		evaluation_stop
		[ -x stubs/SqlServer/service.sh ] && stubs/SqlServer/service.sh stop "$SVC_RUN"
		;;
	reset)
		# Stop the services and drop the databases; the next start creates them anew from DBScripts.
		evaluation_stop
		[ -x stubs/SqlServer/service.sh ] && stubs/SqlServer/service.sh stop "$SVC_RUN"
		rm -rf "$SVC_RUN"
		;;
	prepare)
		prepare
		;;
	upgrade)
		prepare || exit 1
		[ -f "$HOME_DIR/Bin/UpgradeDatabase.exe" ] || { echo "UpgradeDatabase.exe is not built yet"; exit 1; }
		cd "$ROOT/006_UpgradeDatabase" && run_gui mono "$HOME_DIR/Bin/UpgradeDatabase.exe"
		;;
	*)
		prepare || exit 1
		[ -f "$HOME_DIR/Bin/TISOffice.exe" ] || { echo "TISOffice.exe is not built yet (the program still builds as a library)"; exit 0; }
		cd "$HOME_DIR/Bin" && run_gui mono TISOffice.exe
		;;
esac
