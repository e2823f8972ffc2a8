#!/usr/bin/env bash
# Builds the solution and runs every test under Mono inside a virtual X display.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build GardaLix.sln -nologo -v quiet
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/GardaLix.Tests/bin/Debug/net48/GardaLix.Tests.dll -noshadow "$@"
