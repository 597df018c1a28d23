#!/usr/bin/env bash
# Stand-in for the user's printer (a device, not rebuilt): a CUPS queue that writes each print
# as a PDF into $HOME/PDF, made the machine's default printer. Run as root.
set -e
if ! command -v cupsd >/dev/null || [ ! -d /usr/share/ppd/cups-pdf ]; then
    DEBIAN_FRONTEND=noninteractive apt-get install -y cups printer-driver-cups-pdf
fi
# Label 1: each job gets its own file, named with its job id.
sed -i "s/^#\?Label .*/Label 1/" /etc/cups/cups-pdf.conf
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 50); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.2; done
lpadmin -p PDF -E -v cups-pdf:/ -P "$(ls /usr/share/ppd/cups-pdf/*.ppd | head -n 1)"
lpadmin -d PDF
lpstat -d
