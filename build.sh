#!/usr/bin/env bash
# Builds every part of Projects.slnx and runs all tests under Mono on a virtual screen.
# Exit code: non-zero when the build or a test fails. Last line: "N passed, N failed".
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Projects.slnx -nologo -v q || exit 1
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
tests=$(ls tests/*/bin/Debug/*.Tests.dll)
xvfb-run -a mono "$runner" $tests -noshadow -parallel none | tee /tmp/xunit-summary.txt
status=${PIPESTATUS[0]}
awk '/^ *GRAND TOTAL:/ {t=$3; e=$4; f=$5; s=$6} END {print t-e-f-s " passed, " f+e " failed"}' /tmp/xunit-summary.txt
exit $status
