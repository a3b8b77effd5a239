#!/usr/bin/env bash
# Starts the main service program (TorsaToService.exe, endpoints on http://localhost:8070) under
# mono-service, from the repository root; stop it with: kill $(cat torsato.lock)
# Needs MariaDB running (bash db/start.sh) and the build (dotnet build 021_TorsaToService).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/.." && pwd)
bin="$here/bin/Debug"
[ -f "$bin/TorsaToService.exe" ] || { echo "build first: dotnet build 021_TorsaToService" >&2; exit 1; }

# Mono keeps the registry in files: a store of this run beside the program (MONO_REGISTRY_PATH)
# unless one is given. regset KEY NAME VALUE sets one string value of HKLM\KEY, keeping the others.
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$bin/registry}"
regset() {
  local dir="$MONO_REGISTRY_PATH/LocalMachine/$(printf '%s' "$1" | tr 'A-Z\\' 'a-z/')" value
  value=$(printf '%s' "$3" | sed 's/&/\&amp;/g; s/</\&lt;/g; s/>/\&gt;/g')
  mkdir -p "$dir"
  [ -f "$dir/values.xml" ] || printf '<values>\n</values>\n' > "$dir/values.xml"
  awk -v n="$2" -v v="$value" '
    index($0, "<value name=\"" n "\"") { skip = 1 }
    skip { if (index($0, "</value>")) skip = 0; next }
    /<\/values>/ { print "<value name=\"" n "\"\ntype=\"string\">" v "</value>" }
    { print }' "$dir/values.xml" > "$dir/values.xml.tmp"
  mv "$dir/values.xml.tmp" "$dir/values.xml"
}
# Install path the services read (INSTALLPATH of HKLM\SOFTWARE\XRT\Common, read by PAY, BKSTMT,
# REF, THDPART, and of HKLM\SOFTWARE\RALDEVIO\Common, read by the others).
regset 'software\xrt\common' INSTALLPATH "$bin/install"
regset 'software\raldevio\common' INSTALLPATH "$bin/install"
# Folder of the format converter clint4.exe (DTS import, PAY payment files add clint4.exe to it):
# its stand-in, built by the solution.
regset 'software\xrt\clint\setting' CLINT4_PATH "$root/stubs/Clint4/bin/Debug/"
# Folder of the format scripts (SCRIPT_PRODUCT; read by DTS and PAY under XRT, by SELLATOR under RALDEVIO),
# shipped beside the program: Common\Prepa_Mapping.xml, the columns the bank-file dematerialisation reads.
regset 'software\xrt\clint\setting' SCRIPT_PRODUCT "$bin/scripts/"
regset 'software\raldevio\clint\setting' SCRIPT_PRODUCT "$bin/scripts/"
# Format engine settings, written by /DTS/apifmtproductsetupsave into this key when it exists.
mkdir -p "$MONO_REGISTRY_PATH/LocalMachine/software/xrt/common/apifmt"
# Field separator of the text files the anti-fraud bank-file dematerialisation reads (SELLATOR
# OdbcSeparator: the text engine's Format value, here ";" as the code splits those files).
regset 'software\microsoft\office\16.0\access connectivity engine\engines\text' Format 'Delimited(;)'
# Workgroup of the service, whose database holds the usage credits /DTSPAY/payfile counts (DTS_ACCESS).
regset 'software\xrt\dts' WebServerWorkGroup WKGRP

# The code builds its paths with backslashes.
export MONO_IOMAP=all
# CommonApplicationData\RALDEVIO (notification, available-file and intraday settings, last-run
# marks) and \XRT (statement last-run marks); CommonApplicationData is /usr/share under Mono.
mkdir -p /usr/share/XRT /usr/share/RALDEVIO
[ -f /usr/share/RALDEVIO/xrtintraday.xml ] || cp "$bin/install/xrtintraday.xml" /usr/share/RALDEVIO/

# Folders of the settings given relative (afbkfileroot: bank files and their archive) are the
# program's folder's: the code joins its subfolders with backslashes, which Mono maps on an
# absolute path only, so the bin copy of the settings gets them absolute.
sed -i -E "s|(key=\"afbkfileroot\" value=\")([^/\"][^\"]*)\"|\1$bin/\2\"|" "$bin/TorsaToService.exe.config"

cd "$root"
# mono-service does not start while its lock file exists: one left by a run that is no longer
# alive (killed, crashed) goes.
if [ -f torsato.lock ] && ! grep -qs TorsaToService.exe "/proc/$(cat torsato.lock)/cmdline"; then
  rm -f torsato.lock
fi
# Arguments go to the service start, e.g. "SCDTS /debug" for its console trace.
exec mono-service -l:torsato.lock --debug 021_TorsaToService/bin/Debug/TorsaToService.exe "$@"
