#!/usr/bin/env bash
# Builds both programs and the tests, then runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build build/LetterStore/LetterStore.csproj -nologo -v q
dotnet build build/Gateway/Gateway.csproj -nologo -v q
dotnet build tests/Tests.csproj -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/bin/Tests.dll -parallel none
