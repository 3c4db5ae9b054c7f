#!/usr/bin/env bash
# Puts the symbol library's data where the plug-ins look for it, with this checkout's paths filled in:
# PSSymbolsPointer.ini in Mono's CommonApplicationData (/usr/share/LanleVel), PSSymbolsActive.ini and
# PSPlaceA.ini in its ApplicationData (~/.config/LanleVel); packs the DXF symbols of Symbols/<ENT>/ into
# .psm packages (7-Zip archives) in Symbols/; and puts the 7-Zip library beside the plug-ins as
# bin/7z.dll and bin/7z64.dll. Needs the 7-Zip program (Debian package p7zip-full) and root for
# /usr/share. Run after the build; running it again resets the data (e.g. the active enterprise).
set -euo pipefail
data=$(cd "$(dirname "$0")" && pwd)
bin=$(dirname "$data")/bin
programData=/usr/share/LanleVel
appData=${XDG_CONFIG_HOME:-$HOME/.config}/LanleVel

mkdir -p "$programData" "$appData" "$bin"
sed "s|@DATA@|$data|g" "$data/PSSymbolsPointer.ini" > "$programData/PSSymbolsPointer.ini"
cp "$data/PSSymbolsActive.ini" "$data/PSPlaceA.ini" "$appData/"

# <first letter of the symbol><enterprise code><2|3>.psm, each DXF at the archive's root.
rm -f "$data"/Symbols/*.psm
for folder in "$data"/Symbols/*/; do
  code=$(basename "$folder")
  for dxf in "$folder"*.dxf; do
    symbol=$(basename "$dxf" .dxf)
    case $symbol in *_3D) kind=3 ;; *) kind=2 ;; esac
    (cd "$folder" && 7z a -t7z -bso0 -bsp0 "$data/Symbols/${symbol:0:1}$code$kind.psm" "$symbol.dxf")
  done
done

library=$(ls /usr/lib/p7zip/7z.so /usr/lib/7zip/7z.so 2>/dev/null | head -1 || true)
if [ -z "$library" ]; then echo "setup: the 7-Zip library (7z.so) was not found" >&2; exit 1; fi
ln -sf "$library" "$bin/7z.dll"
ln -sf "$library" "$bin/7z64.dll"
