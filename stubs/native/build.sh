#!/usr/bin/env bash
# Builds the native stand-ins (one shared library per C source here, which may include the headers here)
# into the output folder given.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
out=${1:?output folder}
mkdir -p "$out"
shopt -s nullglob
for c in "$here"/*.c; do
  name=$(basename "$c" .c)
  if [ ! -f "$out/lib$name.so" ] || [ "$c" -nt "$out/lib$name.so" ] \
     || [ -n "$(find "$here" -maxdepth 1 -name '*.h' -newer "$out/lib$name.so")" ]; then
    gcc -shared -fPIC -O2 -o "$out/lib$name.so" "$c"
  fi
done
for cfg in "$here"/*.config; do cp "$cfg" "$out/"; done
