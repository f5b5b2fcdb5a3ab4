#!/usr/bin/env bash
# Stand-in for a GPS receiver on a serial port (a device, not rebuilt here): socat makes a
# pseudo-terminal pair whose one end is linked at PORT, and each line of LOGFILE is written into the
# other end ending in CR LF, as a receiver sends it. When the file is done socat is ended, which
# looks to the reader like the receiver being unplugged.
# usage: stubs/gps-receiver.sh PORT LOGFILE
set -e
port=$1
log=$2

# wait-slave holds socat until a program opens PORT; only then is the other end made
socat pty,raw,echo=0,link="$port",wait-slave pty,raw,echo=0,link="$port.receiver" &
socat_pid=$!
while [ ! -e "$port.receiver" ]; do
    sleep 0.1
done

exec 3>"$port.receiver"
while IFS= read -r line || [ -n "$line" ]; do
    sleep 0.2
    printf '%s\r\n' "${line%$'\r'}" >&3
done < "$log"
sleep 0.5
exec 3>&-
kill "$socat_pid"
wait "$socat_pid" || true
