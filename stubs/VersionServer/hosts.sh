#!/usr/bin/env bash
# Points the version check's host names (014 clsVersion.CheckVersion) at this machine, where the
# stand-in server (VersionServer.exe) answers. Adds the line to /etc/hosts once; needs root.
set -euo pipefail
line="127.0.0.1 symbols-vendor.example www.symbols-vendor.example"
grep -qxF "$line" /etc/hosts || echo "$line" >> /etc/hosts
