#!/usr/bin/env bash
# Installs and starts what the tests need on Debian (run as root): Mono, Xvfb, Ghostscript, and
# CUPS with the PostScript queue LiveLogPS that PdfPrinter prints to.
set -euo pipefail
missing=()
for package in mono-complete xvfb xauth ghostscript cups; do
    dpkg -s "$package" >/dev/null 2>&1 || missing+=("$package")
done
if [ ${#missing[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}"
fi
# A killed cupsd can linger as a zombie that pgrep still finds, so ask the scheduler itself.
running() { [ "$(LC_ALL=C lpstat -r 2>/dev/null)" = "scheduler is running" ]; }
running || cupsd
for _ in $(seq 1 30); do
    running && break
    sleep 1
done
lpstat -p LiveLogPS >/dev/null 2>&1 || lpadmin -p LiveLogPS -E -v file:///dev/null -m drv:///sample.drv/generic.ppd
