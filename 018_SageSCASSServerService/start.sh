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
# Mono's store gives some keys back as none (HasPrivateKey false, e.g. one whose CRT part begins
# with a zero byte): such a certificate, made now or left from an earlier start, goes with its
# key and is made again.
scas_keep='var s = new System.Security.Cryptography.X509Certificates.X509Store("My", System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
s.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadWrite);
foreach (var c in s.Certificates.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindBySubjectDistinguishedName, Environment.GetEnvironmentVariable("SCAS_DN"), false)) {
  if (c.HasPrivateKey) { print("kept"); continue; }
  var m = "<Modulus>" + Convert.ToBase64String(((System.Security.Cryptography.RSA)c.PublicKey.Key).ExportParameters(false).Modulus) + "</Modulus>";
  var d = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "keypairs");
  if (System.IO.Directory.Exists(d)) foreach (var f in System.IO.Directory.GetFiles(d)) if (System.IO.File.ReadAllText(f).Contains(m)) System.IO.File.Delete(f);
  s.Remove(c);
}'
scas_cert() {
  local dir tries
  for tries in 1 2 3 4 5 6 7 8 9 10; do
    grep -qx kept <<<"$(SCAS_DN="CN=$2" csharp -e "$scas_keep" 2>&1)" && return 0
    dir=$(mktemp -d)
    ( cd "$dir" && makecert -r -n "CN=$2" -# "$1" -sv key.pvk -p12 cert.pfx scas cert.cer >/dev/null \
      && certmgr -add -c -p scas My cert.pfx >/dev/null && certmgr -importKey -c -p scas My cert.pfx >/dev/null )
    rm -rf "$dir"
  done
  echo "no certificate CN=$2 with a key Mono gives back" >&2
  return 1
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
