#!/bin/bash
# Builds the plug-in, the stand-ins, the example and the tests, then runs the tests under Mono
# on a virtual X display (Xvfb) with a window manager (openbox). Fails when a test fails.
set -e
cd "$(dirname "$0")"
dotnet build example/Example.csproj -nologo -v q
dotnet build tests/Tests.csproj -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
if [ -z "$DISPLAY" ]; then
    export DISPLAY=:97
    Xvfb $DISPLAY -screen 0 1280x1024x24 >/dev/null 2>&1 &
    xvfb=$!
    trap 'kill $wm $xvfb 2>/dev/null' EXIT
    sleep 2
    openbox >/dev/null 2>&1 &
    wm=$!
    sleep 1
fi
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/LC_IO.Tests.dll -parallel none "$@"
