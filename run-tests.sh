#!/usr/bin/env bash
# Builds the library and its tests and runs the tests under Mono, installing Mono (and gcc, for
# the Windows stand-in) from Debian's packages when they are missing.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v gcc >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete gcc >/dev/null
fi
dotnet build tests/officeconvert12.Tests.csproj -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/bin/Debug/net48/officeconvert12.Tests.dll -noappdomain -parallel none
