#!/usr/bin/env bash
# Builds every project and runs every test (under Xvfb, since some tests open the program's forms).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# Fewer collections while the forms run: Mono's libgdiplus 6.1 can free a font twice when the
# finalizer thread deletes fonts during window work (seen as a rare crash in the GUI tests).
export MONO_GC_PARAMS=nursery-size=256m
dotnet build EasyController.sln -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
xvfb-run -a mono --debug "$runner" tests/EasyController.Tests/bin/Debug/net48/EasyController.Tests.dll -noshadow
