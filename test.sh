#!/usr/bin/env bash
# Builds every project and runs every test (under Xvfb, since some tests open the program's forms).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build EasyController.sln -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
xvfb-run -a mono --debug "$runner" tests/EasyController.Tests/bin/Debug/net48/EasyController.Tests.dll -noshadow
