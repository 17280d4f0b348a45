#!/bin/bash
# Stands in for a printer (a device): Debian's cups with printer-driver-cups-pdf, a PDF printer
# set as the default, so Печать, Настройка and Предпросмотр страницы have a printer to use.
# Run as root; printed pages go to the PDF folder under the printing user's home.
set -e
export DEBIAN_FRONTEND=noninteractive
if ! dpkg -s cups printer-driver-cups-pdf >/dev/null 2>&1; then
    apt-get update -qq
    apt-get install -y -qq --no-install-recommends cups printer-driver-cups-pdf >/dev/null
fi
# cupsd runs as a daemon of its own; a second start is skipped.
if ! lpstat -r | grep -q "is running"; then
    cupsd
    for n in $(seq 20); do lpstat -r | grep -q "is running" && break; sleep 0.5; done
fi
lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
lpoptions -d PDF >/dev/null
lpstat -d
