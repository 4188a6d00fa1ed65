#!/bin/bash
# Stand-in for the serial device (part 1 of 2): socat makes a pseudo-terminal whose far end
# echoes every byte back, linked as /dev/ttyS90 (or the name given as $1) so that
# SerialPort.GetPortNames lists it. Mono's SerialPort.Open also needs the modem-line ioctls
# answered: start the program with LD_PRELOAD=<this folder>/libmodemlines.so (built here
# from modemlines.c when missing). Runs until stopped.
set -e
dir="$(cd "$(dirname "$0")" && pwd)"
[ "$dir/libmodemlines.so" -nt "$dir/modemlines.c" ] || gcc -shared -fPIC -O2 -o "$dir/libmodemlines.so" "$dir/modemlines.c" -ldl
exec socat PTY,link="${1:-/dev/ttyS90}",raw,echo=0 PIPE
