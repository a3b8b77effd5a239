#!/usr/bin/env bash
# Starts the SCAS authentication service (SCASServerService.exe: Auth on
# http://localhost:8050/Auth, AuthNT on http://localhost:8050/AuthNT) under mono-service, from
# the repository root; stop it with: kill $(cat scas.lock)
# Needs MariaDB running (bash db/start.sh) and the build (dotnet build 018_SageSCASSServerService).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
[ -f "$here/bin/Debug/SCASServerService.exe" ] || { echo "build first: dotnet build 018_SageSCASSServerService" >&2; exit 1; }
# Certificates the settings name, made once on this machine (as 015's build makes its signing
# certificate), with their keys, in the current user's Mono store: serial 22505022
# (serialnumberforpwdcrypt: the key passwords are encrypted with) and serial 22515122 (the
# certificate a caller of loginsrvc / generatetoken signs with and names in its request).
scas_cert() {
  certmgr -list -c My 2>/dev/null | grep "CN=$2\$" >/dev/null && return 0
  local dir; dir=$(mktemp -d)
  ( cd "$dir" && makecert -r -n "CN=$2" -# "$1" -sv key.pvk -p12 cert.pfx scas cert.cer >/dev/null \
    && certmgr -add -c -p scas My cert.pfx >/dev/null && certmgr -importKey -c -p scas My cert.pfx >/dev/null )
  rm -rf "$dir"
}
scas_cert 575688738 "SCAS password encryption"
scas_cert 575754530 "SCAS service login"
# Mono keeps the registry in files: SCAS uses the store of the administration service (023's
# start.sh), where PrilaNia sets the sign-in library's settings SCAS reads (e.g. the UMAPI log).
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$here/../023_PrilaNiaService/bin/Debug/registry}"
# The code builds its paths with backslashes.
export MONO_IOMAP=all
cd "$here/.."
# mono-service does not start while its lock file exists: one left by a run that is no longer
# alive (killed, crashed) goes.
if [ -f scas.lock ] && ! grep -qs SCASServerService.exe "/proc/$(cat scas.lock)/cmdline"; then
  rm -f scas.lock
fi
# Arguments go to the service start, e.g. "noservice /debug" for its console trace.
exec mono-service -l:scas.lock --debug 018_SageSCASSServerService/bin/Debug/SCASServerService.exe "$@"
