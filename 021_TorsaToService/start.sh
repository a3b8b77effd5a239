#!/usr/bin/env bash
# Starts the main service program (TorsaToService.exe, endpoints on http://localhost:8070) under
# mono-service, from the repository root; stop it with: kill $(cat torsato.lock)
# Needs MariaDB running (bash db/start.sh) and the build (dotnet build 021_TorsaToService).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
bin="$here/bin/Debug"
[ -f "$bin/TorsaToService.exe" ] || { echo "build first: dotnet build 021_TorsaToService" >&2; exit 1; }

# Install path the services read (INSTALLPATH of HKLM\SOFTWARE\XRT\Common, read by PAY, BKSTMT,
# REF, THDPART, and of HKLM\SOFTWARE\RALDEVIO\Common, read by the others). Mono keeps the registry
# in files: a store of this run beside the program (MONO_REGISTRY_PATH) unless one is given.
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$bin/registry}"
install=$(printf '%s' "$bin/install" | sed 's/&/\&amp;/g; s/</\&lt;/g; s/>/\&gt;/g')
for key in software/xrt/common software/raldevio/common; do
  mkdir -p "$MONO_REGISTRY_PATH/LocalMachine/$key"
  printf '<values>\n<value name="INSTALLPATH"\ntype="string">%s</value>\n</values>\n' "$install" \
    > "$MONO_REGISTRY_PATH/LocalMachine/$key/values.xml"
done

# Field separator of the text files the anti-fraud bank-file dematerialisation reads (SELLATOR
# OdbcSeparator: the text engine's Format value, here ";" as the code splits those files).
text="$MONO_REGISTRY_PATH/LocalMachine/software/microsoft/office/16.0/access connectivity engine/engines/text"
mkdir -p "$text"
printf '<values>\n<value name="Format"\ntype="string">Delimited(;)</value>\n</values>\n' > "$text/values.xml"

# The code builds its paths with backslashes.
export MONO_IOMAP=all
# CommonApplicationData\XRT and \RALDEVIO (notification, available-file and intraday settings,
# last-run marks); CommonApplicationData is /usr/share under Mono.
mkdir -p /usr/share/XRT /usr/share/RALDEVIO
[ -f /usr/share/RALDEVIO/xrtintraday.xml ] || cp "$bin/install/xrtintraday.xml" /usr/share/RALDEVIO/

cd "$here/.."
# Arguments go to the service start, e.g. "SCDTS /debug" for its console trace.
exec mono-service -l:torsato.lock --debug 021_TorsaToService/bin/Debug/TorsaToService.exe "$@"
