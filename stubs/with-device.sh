#!/usr/bin/env bash
# Test and try harness, not part of the product: builds the pseudo-terminal shim (ptyshim.c) and the
# device stand-in (ImobileStandIn), links two pseudo-terminals with socat, starts the stand-in on one
# of them and runs the given command with the other one's path in IMOBILE_PORT and the shim
# preloaded. Prints that path; stops what it started when the command ends.
# Usage: bash stubs/with-device.sh [--data FILE] COMMAND [ARGS...]
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
data="$here/device-data.txt"
if [[ "${1:-}" == "--data" ]]; then data=$(realpath "$2"); shift 2; fi

mkdir -p "$here/bin"
gcc -shared -fPIC -O2 -o "$here/bin/ptyshim.so" "$here/ptyshim.c" -ldl
dotnet build "$here/ImobileStandIn.csproj" -nologo -v q > "$here/bin/build.log" || { cat "$here/bin/build.log"; exit 1; }

work=$(mktemp -d)
pids=()
cleanup() { kill "${pids[@]}" 2>/dev/null || true; wait 2>/dev/null || true; rm -rf "$work"; }
trap cleanup EXIT

socat pty,raw,echo=0,link="$work/device" pty,raw,echo=0,link="$work/host" &
pids+=($!)
for _ in $(seq 50); do [[ -e "$work/device" && -e "$work/host" ]] && break; sleep 0.1; done

export LD_PRELOAD="$here/bin/ptyshim.so"
mono "$here/bin/ImobileStandIn.exe" "$data" "$(readlink -f "$work/device")" > "$work/standin.log" 2>&1 &
pids+=($!)
for _ in $(seq 100); do grep -q listo "$work/standin.log" && break; sleep 0.1; done
grep -q listo "$work/standin.log" || { cat "$work/standin.log"; exit 1; }

export IMOBILE_PORT=$(readlink -f "$work/host")
echo "IMOBILE_PORT=$IMOBILE_PORT"
"$@"
