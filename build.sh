#!/bin/bash
# Builds every project (Scientific.sln) and, with "test", runs every test assembly under Mono.
#   bash build.sh        build only
#   bash build.sh test   build, then run all tests (xunit console runner, under Xvfb)
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
[ -x stubs/NatQUAVENIA/build.sh ] && bash stubs/NatQUAVENIA/build.sh
dotnet build Scientific.sln -nologo -v q -clp:ErrorsOnly
[ "$1" = test ] || exit 0
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
fail=0
log=$(mktemp)
for dll in tests/*/bin/Debug/net48/*.Tests.dll; do
  echo "== $dll"
  timeout 900 xvfb-run -a mono "$runner" "$dll" -noshadow -parallel none 2>&1 | tee -a "$log"
  [ "${PIPESTATUS[0]}" = 0 ] || fail=1
done
# One closing line over all assemblies: "N passed, N failed".
grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$log" | tr -dc '0-9,\n' |
  awk -F, '{t+=$1; e+=$2; f+=$3; s+=$4} END {print t-e-f-s " passed, " e+f " failed, " s " skipped"}'
rm -f "$log"
exit $fail
