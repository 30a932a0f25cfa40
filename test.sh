#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under Mono; the last line is "N passed, N failed".
set -u
cd "$(dirname "$0")"
dotnet build QuataLia.sln -c Debug -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }

bin=tests/QuataLia.Tests/bin/Debug/net48
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="${packages%/}/xunit.runner.console/2.9.3/tools/net48"
# The runner is copied beside the tests so that Application.StartupPath is the test folder.
cp -f "$runner"/* "$bin"/
# The editor runs ffmpeg and mencoder from its own folder, as the start command links them.
for tool in ffmpeg mencoder; do
    [ -x "/usr/bin/$tool" ] && ln -sf "/usr/bin/$tool" "$bin/$tool"
done
export MONO_IOMAP=all
cmd=(timeout 1200 mono "$bin/xunit.console.exe" "$bin/QuataLia.Tests.dll" -noshadow -noappdomain -xml "$bin/results.xml")
if [ -z "${DISPLAY:-}" ]; then
    xvfb-run -a "${cmd[@]}"
else
    "${cmd[@]}"
fi
status=$?
passed=$(grep -o 'passed="[0-9]*"' "$bin/results.xml" 2>/dev/null | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' "$bin/results.xml" 2>/dev/null | head -1 | tr -dc 0-9)
errors=$(grep -o 'errors="[0-9]*"' "$bin/results.xml" 2>/dev/null | head -1 | tr -dc 0-9)
passed=${passed:-0}
failed=$(( ${failed:-0} + ${errors:-0} ))
[ "$status" -ne 0 ] && [ "$failed" -eq 0 ] && failed=1
echo "$passed passed, $failed failed"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ]
