#!/usr/bin/env bash
# Builds, starts the reader stand-in on 127.0.0.1:${1:-10001} and the program; connect with
# Connection > Connect..., TCP/IP, address 127.0.0.1:<port>. The stand-in stops with the program.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
port="${1:-10001}"
dotnet build EasyController.sln -nologo -v q
mono stubs/ReaderStandIn/bin/Debug/net48/ReaderStandIn.exe "$port" < /dev/null &
standin=$!
trap 'kill $standin 2>/dev/null' EXIT
mono EasyControllerWin/bin/Debug/net48/EasyControllerWin.exe
