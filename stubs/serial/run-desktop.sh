#!/bin/bash
# Starts the serial device stand-in (serial-device.sh) and the desktop program on it under
# Mono; run it under X, e.g. `xvfb-run -a bash stubs/serial/run-desktop.sh`. The program must
# be built first (dotnet build 001_NORSABEX/NORSABEX.csproj).
dir="$(cd "$(dirname "$0")" && pwd)"
exe="$dir/../../001_NORSABEX/bin/Debug/net48/NORSABEX.exe"
bash "$dir/serial-device.sh" /dev/ttyS90 &
socat_pid=$!
while [ ! -e /dev/ttyS90 ]; do sleep 0.1; done
cd "$(dirname "$exe")"
LD_PRELOAD="$dir/libmodemlines.so" MONO_IOMAP=all mono NORSABEX.exe
kill $socat_pid
wait $socat_pid
