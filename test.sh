#!/usr/bin/env bash
# Builds Enterprise.sln and runs every test project under tests/: the net48 ones under Mono with xunit's
# console runner, the net10.0 ones with `dotnet test`. Ends with one line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Enterprise.sln -nologo -v q -clp:ErrorsOnly || { echo "0 passed, 1 failed"; exit 1; }
runner="$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)"
passed=0; failed=0; status=0
for proj in tests/*.Tests/*.Tests.csproj; do
  name="$(basename "$proj" .csproj)"; dir="$(dirname "$proj")"
  if grep -q "net10.0" "$proj"; then
    out="$(timeout 1200 dotnet test "$proj" --no-build -nologo 2>&1)"; rc=$?
    echo "$out"
    counts=$(echo "$out" | sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\), Skipped: *\([0-9]*\).*/\1 \2/p' | tail -1)
    if [ -z "$counts" ]; then failed=$((failed + 1)); status=1; continue; fi
    read f p <<< "$counts"
    passed=$((passed + p)); failed=$((failed + f))
  else
    for try in 1 2; do  # Mono 6.8 on arm64 now and then dies with a SIGSEGV (seen in Type.GetInterfaces under EF): run it once more
      out="$(timeout 1200 mono "$runner" "$dir/bin/Debug/$name.dll" -noappdomain -nologo 2>&1)"; rc=$?
      echo "$out"
      counts=$(echo "$out" | sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' | tail -1)
      echo "$out" | grep -q "Got a SIGSEGV" && [ -z "$counts" ] || break
    done
    if [ -z "$counts" ]; then failed=$((failed + 1)); status=1; continue; fi
    read t e f s <<< "$counts"
    passed=$((passed + t - f - s)); failed=$((failed + f + e))
  fi
  [ $rc -ne 0 ] && status=1
done
echo "$passed passed, $failed failed"
exit $status
