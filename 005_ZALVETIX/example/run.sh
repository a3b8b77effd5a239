#!/usr/bin/env bash
# README example of 005_ZALVETIX: points the library at the OData server's stand-in (registry value
# HKLM\SOFTWARE\XRT\SXA\INSTANCES\0\Path in a Mono file registry of this run, and <Path>/Odata/_tenants.config),
# starts the stand-in, and runs StatusStrings.csx against it. Run from the repository root after the build;
# the port is the first argument (default 8096).
set -euo pipefail
port=${1:-8096}
root=$(mktemp -d)
export MONO_REGISTRY_PATH="$root/registry" MONO_IOMAP=all
key="$MONO_REGISTRY_PATH/LocalMachine/software/xrt/sxa/instances/0"
mkdir -p "$key" "$root/Odata"
printf '<values>\n<value name="Path"\ntype="string">%s</value>\n</values>\n' "$root" > "$key/values.xml"
printf '<ConnectCfg ODataUrlPath="http://localhost:%s"/>\n' "$port" > "$root/Odata/_tenants.config"
mono stubs/ODataServer/bin/Debug/ODataServer.exe "http://localhost:$port/" & server=$!
trap 'kill $server; rm -rf "$root"' EXIT
sleep 1
cd 005_ZALVETIX/bin/Debug
csharp -r:ZALVETIX.dll ../../example/StatusStrings.csx
