#!/usr/bin/env bash
# Builds the wizard, lays out an install folder under the build output, starts the SQL Server
# stand-in on the port that stubs/Server/web.config names and runs the wizard there:
# ./start.sh [package.zip]
set -e
root=$(cd "$(dirname "$0")" && pwd)
package=${1:+$(realpath "$1")}
dotnet build "$root/src/LiveUpdate.csproj" -nologo -v q
dotnet build "$root/stubs/SqlServer/SqlServer.csproj" -nologo -v q
install="$root/src/bin/install"
mkdir -p "$install/LiveUpdate" "$install/Server/App_Data"
cp -r "$root/src/bin/Debug/net48/." "$install/LiveUpdate/"
cp "$root/stubs/Server/web.config" "$install/Server/"
database="$install/Server/App_Data/hippocrates.mdf"
[ -e "$database" ] || sqlite3 "$database" < "$root/stubs/example-db.sql"
port=$(sed -n 's/.*Data Source=127\.0\.0\.1,\([0-9]*\).*/\1/p' "$root/stubs/Server/web.config")
mono "$root/stubs/SqlServer/bin/Debug/net48/SqlServer.exe" "$port" &
server=$!
trap 'kill $server' EXIT
until (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null; do sleep 0.2; done
cd "$install/LiveUpdate"
MONO_IOMAP=all mono LiveUpdate.exe ${package:+"$package"}
