#!/usr/bin/env bash
# Builds GX103 and runs every test, installing what a new Debian machine lacks (run as root there).
set -euo pipefail
cd "$(dirname "$0")"

missing=""
command -v mono >/dev/null || missing="$missing mono-complete"
command -v xvfb-run >/dev/null || missing="$missing xvfb"
command -v xauth >/dev/null || missing="$missing xauth"
command -v xdotool >/dev/null || missing="$missing xdotool"
command -v socat >/dev/null || missing="$missing socat"
command -v gcc >/dev/null || missing="$missing gcc libc6-dev"
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $missing
fi

# The stand-ins of stubs/: the unit, and the shim that lets Mono open a pseudo-terminal.
mkdir -p stubs/bin
mcs -out:stubs/bin/unit.exe stubs/device/Unit.cs
gcc -shared -fPIC -O2 -o stubs/bin/libptyioctl.so stubs/ptyioctl.c -ldl

# Mono's file dialog remembers its last folder here; one that is gone hangs the dialog tests.
rm -f ~/.mono/mwf_config
LD_PRELOAD="$PWD/stubs/bin/libptyioctl.so" xvfb-run -a dotnet test tests/GX103.Tests
