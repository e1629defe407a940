#!/usr/bin/env bash
# Builds everything (stand-ins, BelveTo.dll, the example host, the tests) and runs the tests under
# Mono inside a virtual X display; fails on any build error or failed test.
set -uo pipefail
cd "$(dirname "$0")"
dotnet build tests/BelveTo.Tests.csproj -nologo -v q || exit 1
out=$(mktemp)
(cd tests/bin/Debug && xvfb-run -a env MONO_IOMAP=all mono xunit.console.exe BelveTo.Tests.dll -parallel none -noshadow) 2>&1 | tee "$out"
status=${PIPESTATUS[0]}
line=$(grep -a "Total:" "$out" | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$line"); errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$line")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$line"); skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$line")
rm -f "$out"
[ -n "$line" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed"
[ "$status" -eq 0 ] && [ "$((failed + errors))" -eq 0 ]
