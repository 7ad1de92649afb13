#!/bin/bash
# Builds everything and runs every test under Mono; ends with "N passed, N failed".
cd "$(dirname "$0")"
dotnet build SerialTools.sln || exit 1
gcc -shared -fPIC -o stubs/ptyioctl.so stubs/ptyioctl.c -ldl || exit 1
if [ -z "$DISPLAY" ]; then
    Xvfb :99 -screen 0 1024x768x24 >/dev/null 2>&1 &
    trap "kill $!" EXIT
    export DISPLAY=:99
    sleep 1
fi
RUNNER="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
LD_PRELOAD="$PWD/stubs/ptyioctl.so" timeout 900 mono "$RUNNER" tests/PosTool.Tests/bin/Debug/net48/PosTool.Tests.dll | tee /tmp/xunit-out.txt
RC=${PIPESTATUS[0]}
TOTALS=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' /tmp/xunit-out.txt | tr -dc '0-9,')
IFS=, read -r TOTAL ERRORS FAILED SKIPPED <<< "$TOTALS"
echo "$((${TOTAL:-0} - ${ERRORS:-0} - ${FAILED:-0} - ${SKIPPED:-0})) passed, $((${ERRORS:-0} + ${FAILED:-0})) failed"
[ "$RC" -eq 0 ] && [ -n "$TOTAL" ]
