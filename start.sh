#!/usr/bin/env bash
# Builds the wizard, lays out an install folder under the build output and starts the wizard
# there: ./start.sh [package.zip]
set -e
root=$(cd "$(dirname "$0")" && pwd)
package=${1:+$(realpath "$1")}
dotnet build "$root/src/LiveUpdate.csproj" -nologo -v q
install="$root/src/bin/install"
mkdir -p "$install/LiveUpdate" "$install/Server/App_Data"
cp -r "$root/src/bin/Debug/net48/." "$install/LiveUpdate/"
cp "$root/stubs/Server/web.config" "$install/Server/"
cd "$install/LiveUpdate"
MONO_IOMAP=all mono LiveUpdate.exe ${package:+"$package"}
