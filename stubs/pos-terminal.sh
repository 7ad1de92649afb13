#!/bin/bash
# Stand-in for a POS terminal plugged into a USB serial port: makes a socat pseudo-terminal pair,
# /dev/ttyUSB<n> for POS_Tool and /tmp/pos-terminal-<n> for the stand-in terminal
# (stubs/PosTerminal), and runs the terminal on it until the script is killed.
# Usage: stubs/pos-terminal.sh <n> <outdir>
set -u

if [ $# -ne 2 ]; then
    echo "usage: $0 <n> <outdir>" >&2
    exit 2
fi
n=$1
outdir=$2
exe="$(cd "$(dirname "$0")" && pwd)/PosTerminal/bin/Debug/net48/PosTerminal.exe"
port=/dev/ttyUSB$n
link=/tmp/pos-terminal-$n

if [ ! -f "$exe" ]; then
    echo "$exe is not built: run 'cd stubs/PosTerminal && dotnet build'" >&2
    exit 1
fi

socat_pid=
terminal_pid=
cleanup()
{
    [ -n "$terminal_pid" ] && kill "$terminal_pid" 2>/dev/null
    [ -n "$socat_pid" ] && kill "$socat_pid" 2>/dev/null
    wait
}
trap cleanup EXIT
trap 'exit 143' TERM
trap 'exit 130' INT

socat -d -d pty,raw,echo=0,link="$port" pty,raw,echo=0,link="$link" &
socat_pid=$!

for i in $(seq 50); do
    [ -e "$port" ] && [ -e "$link" ] && break
    sleep 0.1
done
if [ ! -e "$port" ] || [ ! -e "$link" ]; then
    echo "socat did not make $port and $link within 5 s" >&2
    exit 1
fi

mono "$exe" "$link" "$outdir" &
terminal_pid=$!

# Ready once the stand-in has its end of the pair open.
pts=$(readlink -f "$link")
for i in $(seq 100); do
    ls -l /proc/"$terminal_pid"/fd 2>/dev/null | grep -q " $pts\$" && break
    kill -0 "$terminal_pid" 2>/dev/null || { echo "the stand-in terminal exited" >&2; exit 1; }
    sleep 0.1
done
echo "POS terminal ready on $port, output in $outdir"
wait "$terminal_pid"
