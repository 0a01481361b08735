#!/usr/bin/env bash
# Stand-in for the download server: lays out FOLDER as the server's paths, every installer there a copy of the
# stand-in INSTALLER (the .msi too, which msiexec's stand-in never reads), and serves it on 127.0.0.1:PORT with
# python3's static file server, which sends Content-Length.
# Usage: stubs/server.sh INSTALLER FOLDER PORT
set -euo pipefail
installer=$1 folder=$2 port=$3
for path in NET_Framework/NET_Framework.exe C_PlusPlus/Visual_C_PP_2008.exe C_PlusPlus/Visual_C_PP_2013.exe \
    C_PlusPlus/Visual_C_PP_2015.exe citrix/ReceiverCleanupUtility.exe citrix/CitrixReceiver.exe \
    citrix/CitrixWorkspaceApp.exe citrix/CitrixWorkspaceAppLTSR.exe receiverTricerat/TriceratRemovalScript.exe \
    receiverTricerat/ScrewDriversClient_x64.msi; do
    mkdir -p "$folder/$(dirname "$path")"
    cp "$installer" "$folder/$path"
done
exec python3 -m http.server --bind 127.0.0.1 --directory "$folder" "$port"
