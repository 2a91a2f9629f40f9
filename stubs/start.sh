#!/bin/bash
# Starts the program, or the command given (such as the tests), with its stand-ins: the pinpad
# (pinpad.py at /dev/ttyUSB0), the serial line (serial_line.so) and the driver installer.
set -e
cd "$(dirname "$0")/.."
gcc -shared -fPIC -o stubs/serial_line.so stubs/serial_line.c -ldl
python3 stubs/pinpad.py /dev/ttyUSB0 &
trap "kill $!" EXIT
if [ $# -eq 0 ]; then
    dotnet build src
    mkdir -p src/bin/Debug/net48/Driver
    cp stubs/DriverSetup.exe src/bin/Debug/net48/Driver/
    set -- mono src/bin/Debug/net48/qpos_KIT.exe
fi
[ -n "$DISPLAY" ] || set -- xvfb-run -a -s "-screen 0 1024x768x24" "$@"
LD_PRELOAD=$PWD/stubs/serial_line.so MONO_IOMAP=all "$@"
