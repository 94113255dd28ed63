#!/usr/bin/env bash
# Installs what a fresh machine lacks, builds everything and runs all tests.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mcs >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v xauth >/dev/null || ! ldconfig -p | grep -q libgdiplus; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel libgdiplus xvfb xauth
fi
make -s -C stubs/SDS
dotnet build ReaderPlus.sln -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
export MONO_IOMAP=all
xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.dll -parallel none -noshadow | tee /tmp/readerplus-tests.log
# The closing line in the plain form CI reads.
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/readerplus-tests.log |
  awk '{ print "tests: " ($1-$2-$3-$4) " passed, " ($2+$3) " failed, " $4 " skipped"; exit ($2+$3 > 0) }'
