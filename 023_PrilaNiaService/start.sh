#!/usr/bin/env bash
# Starts the administration service program (PrilaNiaService.exe, endpoints on
# http://localhost:8060) under mono-service, from the repository root; stop it with:
# kill $(cat prilania.lock)
# Needs MariaDB running (bash db/start.sh) and the build (dotnet build 023_PrilaNiaService).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
bin="$here/bin/Debug"
[ -f "$bin/PrilaNiaService.exe" ] || { echo "build first: dotnet build 023_PrilaNiaService" >&2; exit 1; }

# Install path (INSTALLPATH of HKLM\SOFTWARE\XRT\Common: /SCPSHome/productversions reads the
# versions of PrilaNia.dll there): the program's folder. Mono keeps the registry in files: a store
# of this run beside the program (MONO_REGISTRY_PATH) unless one is given.
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$bin/registry}"
install=$(printf '%s' "$bin" | sed 's/&/\&amp;/g; s/</\&lt;/g; s/>/\&gt;/g')
mkdir -p "$MONO_REGISTRY_PATH/LocalMachine/software/xrt/common"
printf '<values>\n<value name="INSTALLPATH"\ntype="string">%s</value>\n</values>\n' "$install" \
  > "$MONO_REGISTRY_PATH/LocalMachine/software/xrt/common/values.xml"

# The code builds its paths with backslashes.
export MONO_IOMAP=all
cd "$here/.."
# mono-service does not start while its lock file exists: one left by a run that is no longer
# alive (killed, crashed) goes.
if [ -f prilania.lock ] && ! grep -qs PrilaNiaService.exe "/proc/$(cat prilania.lock)/cmdline"; then
  rm -f prilania.lock
fi
# Arguments go to the service start, e.g. "/debug" for a trace of every endpoint.
exec mono-service -l:prilania.lock --debug 023_PrilaNiaService/bin/Debug/PrilaNiaService.exe "$@"
