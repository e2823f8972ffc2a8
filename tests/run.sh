#!/usr/bin/env bash
# Builds the solution and runs every test under Mono inside a virtual X display.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build GardaLix.sln -nologo -v quiet
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
set +e
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/GardaLix.Tests/bin/Debug/net48/GardaLix.Tests.dll -noshadow "$@" | tee /tmp/gardalix-tests.log
status=${PIPESTATUS[0]}
set -e
# The counts in the plain form: "N passed, N failed, N skipped".
sed -n 's/.*Total: \([0-9]*\), Errors: [0-9]*, Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3/p' /tmp/gardalix-tests.log |
  awk '{ print $1 - $2 - $3 " passed, " $2 " failed, " $3 " skipped" }'
exit "$status"
