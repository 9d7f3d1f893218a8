#!/usr/bin/env bash
# Installs the Debian packages that the build, the tests and the site need (see README.md).
set -euo pipefail
SUDO=""; [ "$(id -u)" = 0 ] || SUDO="sudo"
export DEBIAN_FRONTEND=noninteractive
$SUDO apt-get update
$SUDO apt-get install -y --no-install-recommends \
  mono-devel mono-fastcgi-server4 libmono-sqlite4.0-cil libmono-system-web4.0-cil \
  nginx-light sqlite3 curl ca-certificates python3
