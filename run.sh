#!/usr/bin/env bash
# bash run.sh test   installs what is missing, builds, and runs the tests under Xvfb
# bash run.sh start  installs what is missing, builds, and starts the program with the SQL Server stand-in
set -euo pipefail
cd "$(dirname "$0")"
case "${1:-}" in
    test) project=tests port=14330 ;;
    start) project=src port=1433 ;;
    *) echo "usage: bash run.sh test|start" >&2; exit 2 ;;
esac

packages="mono-devel xvfb xauth fonts-droid-fallback"
missing=$(for p in $packages; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $missing
fi

dotnet build stubs/SqlServer
dotnet build "$project"

# The SQL Server stand-in, with the sample tables; it is stopped when this script ends.
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll stubs/SqlServer/sample.sql "$port" &
standin=$!
trap 'kill $standin 2>/dev/null || true' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do kill -0 $standin; sleep 0.2; done

# Form1 joins its paths with backslashes; stubs/ holds the explorer.exe stand-in.
export MONO_IOMAP=all PATH="$PWD/stubs:$PATH"
xvfb=(xvfb-run -a -s "-screen 0 1024x768x24")
if [ "$1" = test ]; then
    "${xvfb[@]}" dotnet test tests --no-build
else
    if [ -n "${DISPLAY:-}" ]; then xvfb=(); fi
    "${xvfb[@]}" mono src/bin/Debug/net48/Model代码生成器.exe
fi
