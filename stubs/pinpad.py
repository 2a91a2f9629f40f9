#!/usr/bin/env python3
"""Stand-in for the pinpad, a device these machines lack: a pseudo terminal linked at a port path
(default /dev/ttyUSB0). Each line "<key name>,<key hex>" is answered "OK" when it names a key and
holds 32 or 48 hex digits, else "ERR"."""
import os, re, sys, tty

path = sys.argv[1] if len(sys.argv) > 1 else "/dev/ttyUSB0"
master, slave = os.openpty()
tty.setraw(slave)
if os.path.islink(path):
    os.remove(path)
os.symlink(os.ttyname(slave), path)
line = b""
while True:
    line += os.read(master, 1024)
    while b"\n" in line:
        request, line = line.split(b"\n", 1)
        ok = re.fullmatch(rb"\s*[A-Za-z ]+Key,([0-9A-Fa-f]{32}|[0-9A-Fa-f]{48})\s*", request)
        os.write(master, b"OK\n" if ok else b"ERR\n")
