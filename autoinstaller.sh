#!/usr/bin/env bash
# Builds AutoInstaller with its stand-ins from stubs/, starts the download server's stand-in and lays out the working
# folder of the Windows stand-in (drive C:, msiexec, registry), then runs the tests (test) or starts the program (start).
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
run="$root/.run"
case "${1:-}" in test | start) ;; *) echo "usage: $0 test|start" >&2; exit 2 ;; esac

rm -rf "$run/work" "$run/registry" "$run/server"
mkdir -p "$run/work/C:" "$run/registry"
gcc -shared -fPIC -O2 -o "$run/windows.so" "$root/stubs/windows.c" -ldl
dotnet build "$root/stubs/Installer/Installer.csproj" -o "$run/installer" -v q -nologo
cp "$run/installer/Installer.exe" "$run/work/msiexec.exe"
port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
"$root/stubs/server.sh" "$run/installer/Installer.exe" "$run/server" "$port" > "$run/server.log" 2>&1 &
server=$!
trap 'kill $server' EXIT
until (exec 3<> "/dev/tcp/127.0.0.1/$port") 2> /dev/null; do sleep 0.2; done

export MONO_IOMAP=all MONO_REGISTRY_PATH="$run/registry"
if [ "$1" = test ]; then
    AUTOINSTALLER_SERVER="http://127.0.0.1:$port/" AUTOINSTALLER_WORK="$run/work" LD_PRELOAD="$run/windows.so" \
        dotnet test "$root/src/Sol_AutoInstaller/Sol_AutoInstaller.slnx"
else
    rm -f "$run/app/AutoInstaller.exe.config"
    dotnet build "$root/src/Sol_AutoInstaller/AutoInstaller/AutoInstaller.csproj" -o "$run/app" -v q -nologo
    sed -i "s|https://downloads.vendor.example/downloads/|http://127.0.0.1:$port/|" "$run/app/AutoInstaller.exe.config"
    cd "$run/work"
    LD_PRELOAD="$run/windows.so" mono "$run/app/AutoInstaller.exe"
fi
