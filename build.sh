#!/usr/bin/env bash
# Builds SolviTec.dll with its stubs, example and tests; "./build.sh example" runs the example (examples/Primer)
# under Mono, "./build.sh test" the tests,
# with the SQL Server stand-in (stubs/sqlserver.sh, with the fixture tests/fixture.sql) started before and stopped after.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build SolviTec.slnx -c Debug -nologo -v q
case "${1:-}" in test|example) ;; *) exit 0 ;; esac
trap 'stubs/sqlserver.sh stop' EXIT
export MONO_IOMAP=all
if [ "$1" = example ]; then
    stubs/sqlserver.sh start
    mono examples/Primer/bin/Debug/net48/Primer.exe
    exit
fi
stubs/sqlserver.sh start tests/fixture.sql
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48)/xunit.console.exe
log=$(mktemp)
set +e
mono "$runner" tests/SolviTec.Tests/bin/Debug/net48/SolviTec.Tests.dll -noappdomain -parallel none 2>&1 | tee "$log"
status=${PIPESTATUS[0]}
set -e
summary=$(grep -E 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$log" | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
# Mono 6.8 can abort its timer thread while that thread sorts the timers at shutdown (Mono issue 15418): the runner then
# exits non-zero after its summary. That crash after a complete summary is no test failure.
[ "$status" -ne 0 ] && [ -n "$summary" ] && grep -q 'Timer+Scheduler.RunSchedulerLoop' "$log" && status=0
rm -f "$log"
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$status" -eq 0 ] && [ $((failed + errors)) -eq 0 ] && [ "${total:-0}" -gt 0 ]
