#!/bin/bash
# Stand-in for the C4D detector device, for running here: runs c4d_device.py behind a pseudo-terminal
# /dev/ttyACM<n> (socat) that Mono lists as a serial port, and writes the Mono registry files that
# 003 SerialThread.ComPortNames reads. Running it again restarts the device. Prints the port name.
# Mono 6.8 fails SerialPort.Open on a pty (kernels >= 5.13 answer its RTS ioctl with ENOTTY, Mono
# only forgives EINVAL), so System.dll's set_signal is mapped to libc abs (always succeeds).
set -e
dir=$(cd "$(dirname "$0")" && pwd)
pidf=/tmp/c4d_device.pid log=/tmp/c4d_device.log
if pid=$(cat $pidf 2>/dev/null) && [ "$(cat /proc/$pid/comm 2>/dev/null)" = socat ]; then
  kill "$pid"; while [ -e /proc/$pid ]; do sleep 0.1; done
fi
n=0; while [ -e /dev/ttyACM$n ] && ! [ -L /dev/ttyACM$n ]; do n=$((n+1)); done  # skip real devices
port=/dev/ttyACM$n
rm -f $port
nohup socat PTY,link=$port,raw,echo=0 EXEC:"$(command -v python3) $dir/c4d_device.py" >$log 2>&1 </dev/null &
echo $! >$pidf
for i in $(seq 50); do [ -e $port ] && break; sleep 0.1; done
[ -e $port ] || { cat $log >&2; exit 1; }
mono=${MONO_CFG_DIR:-/etc}/mono
mkdir -p $mono/assemblies/System
cat >$mono/assemblies/System/System.config <<'EOF'
<configuration>
	<dllmap dll="MonoPosixHelper" os="!windows"><dllentry dll="libc.so.6" name="set_signal" target="abs"/></dllmap>
	<dllmap dll="MonoPosixHelper" target="$mono_libdir/libMonoPosixHelper.so" os="!windows"/>
</configuration>
EOF
key="${MONO_REGISTRY_PATH:-$mono/registry}/LocalMachine/system/currentcontrolset/enum/usb/vid_230e&pid_0301"
rm -rf "$key"; mkdir -p "$key/c4d0001/device parameters"
val() { printf '<values>\n<value name="%s"\ntype="string">%s</value>\n</values>\n' "$1" "$2" >"$3/values.xml"; }
val FriendlyName "C4D detector (${port#/dev/})" "$key/c4d0001"
val PortName $port "$key/c4d0001/device parameters"
echo $port
