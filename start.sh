#!/bin/bash
# Starts the stand-in POS terminal on /dev/ttyUSB7 (what it stores goes to terminal-out/), then
# POS_Tool with the pty library, and stops the terminal when POS_Tool closes.
cd "$(dirname "$0")"
dotnet build SerialTools.sln || exit 1
gcc -shared -fPIC -o stubs/ptyioctl.so stubs/ptyioctl.c -ldl || exit 1
stubs/pos-terminal.sh 7 "$PWD/terminal-out" &
trap "kill $!" EXIT
for i in $(seq 100); do
    [ -e /dev/ttyUSB7 ] && break
    sleep 0.1
done
LD_PRELOAD="$PWD/stubs/ptyioctl.so" mono src/PosTool/bin/Debug/net48/POS_Tool.exe
