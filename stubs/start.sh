#!/usr/bin/env bash
# The start: builds, starts GGServer (the service's stand-in) on a local port, points the add-in's
# HttpServer/PushServer settings at it, and opens ExcelHost (Excel's stand-in) with the add-in.
# Usage: stubs/start.sh [port]
set -euo pipefail
cd "$(dirname "$0")/.."
port="${1:-8093}"
dotnet build WelteRio.sln -v q -nologo
export MONO_IOMAP=all
# The forms were laid out for 6x12 font metrics: stubs/fonts.conf draws their default font in AR PL UMing CN.
export FONTCONFIG_FILE="$PWD/stubs/fonts.conf"
host=stubs/ExcelHost/bin/Debug/net48
# The add-in keeps its settings in config/config.ini beside its folder, section [main].
ini="$host/../config/config.ini"
mkdir -p "$(dirname "$ini")"
touch "$ini"
grep -q '^\[main\]' "$ini" || printf '[main]\n' >> "$ini"
sed -i '/^HttpServer=/d; /^PushServer=/d' "$ini"
sed -i "/^\[main\]/a HttpServer=http://127.0.0.1:$port/\nPushServer=ws://127.0.0.1:$port/ws" "$ini"
mono stubs/GGServer/bin/Debug/net48/GGServer.exe "$port" &
server=$!
trap 'kill $server' EXIT
mono "$host/ExcelHost.exe"
