#!/usr/bin/env bash
# Builds both programs and the tests, then runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build build/LetterStore/LetterStore.csproj -nologo -v q
dotnet build build/Gateway/Gateway.csproj -nologo -v q
dotnet build tests/Tests.csproj -nologo -v q
# The modem tests open the GSM modem stand-in's pseudo-terminal: Mono's serial port needs the preloaded shim.
gcc -shared -fPIC -o bin/ptylines.so stubs/Modem/ptylines.c -ldl
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
# A home of its own, so no file-dialog folder remembered by an earlier run (~/.mono) steers the tests.
home=$(mktemp -d)
# A run that hangs fails after 20 minutes rather than holding CI.
MONO_IOMAP=all HOME="$home" timeout 1200 xvfb-run -a env LD_PRELOAD="$PWD/bin/ptylines.so" mono "$runner" tests/bin/Tests.dll -parallel none
