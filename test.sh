#!/usr/bin/env bash
# Builds Enterprise.sln and runs every test project under Mono; ends with one line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Enterprise.sln -nologo -v q -clp:ErrorsOnly || { echo "0 passed, 1 failed"; exit 1; }
runner="$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)"
passed=0; failed=0; status=0
for dll in tests/*.Tests/bin/Debug/*.Tests.dll; do
  out="$(mono "$runner" "$dll" -noappdomain -nologo 2>&1)"; rc=$?
  echo "$out"
  total=$(echo "$out" | sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' | tail -1)
  if [ -z "$total" ]; then failed=$((failed + 1)); status=1; continue; fi
  read t e f s <<< "$total"
  passed=$((passed + t - f - s)); failed=$((failed + f + e))
  [ $rc -ne 0 ] && status=1
done
echo "$passed passed, $failed failed"
exit $status
