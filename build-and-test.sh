#!/usr/bin/env bash
# Builds NewClientWpf.sln (the projects that compile, with their test projects)
# and runs every test assembly under Mono with the xunit 2.9.3 console runner.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build NewClientWpf.sln -c Debug -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
status=0
# The test projects that the solution holds (the others are work in progress).
for proj in $(grep -oE 'tests\\[^"]+\.Tests\.csproj' NewClientWpf.sln | tr '\\' /); do
  name="$(basename "$proj" .csproj)"
  dll="$(dirname "$proj")/bin/Debug/$name.dll"
  echo "== $name"
  mono "$runner" "$dll" -noshadow -parallel none || status=1
done
exit $status
