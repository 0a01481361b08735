#!/usr/bin/env bash
# Builds AutoInstaller with its stand-ins from stubs/, then runs the tests (test) or starts the program (start).
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
run="$root/.run"
mkdir -p "$run"
gcc -shared -fPIC -O2 -o "$run/windows.so" "$root/stubs/windows.c" -ldl
# The stand-in for a Windows whose display language is German, English or French.
case "${LANG:-}" in de*|en*|fr*) ;; *) export LANG=en_US.UTF-8 ;; esac

case "${1:-}" in
test)
    LD_PRELOAD="$run/windows.so" dotnet test "$root/src/Sol_AutoInstaller/Sol_AutoInstaller.slnx"
    ;;
start)
    dotnet build "$root/src/Sol_AutoInstaller/AutoInstaller/AutoInstaller.csproj" -o "$run/app" -v q -nologo
    cd "$run/app"
    LD_PRELOAD="$run/windows.so" exec mono AutoInstaller.exe
    ;;
*)
    echo "usage: $0 test|start" >&2
    exit 2
    ;;
esac
