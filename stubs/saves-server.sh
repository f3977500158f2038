#!/usr/bin/env bash
# Stand-in for the cloud-save server that SettingPop talks to (host saves.example): serves one
# folder by FTP (Debian's python3-pyftpdlib, port 21, the credentials the game sends) and by HTTP
# (python3 -m http.server, port 80), both on 127.0.0.1, and points saves.example at 127.0.0.1.
# Usage: stubs/saves-server.sh [folder]   (default /tmp/theater-saves); runs in the background.
set -euo pipefail
dir="${1:-/tmp/theater-saves}"
mkdir -p "$dir/usersave" "$dir/backup"
grep -q "saves.example" /etc/hosts || echo "127.0.0.1 saves.example" >> /etc/hosts
/usr/bin/python3 - "$dir" >/tmp/theater-saves-ftp.log 2>&1 <<'PY' &
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer
auth = DummyAuthorizer()
auth.add_user("<ftp-user>", "<ftp-password>", sys.argv[1], perm="elradfmw")
FTPHandler.authorizer = auth
FTPServer(("127.0.0.1", 21), FTPHandler).serve_forever()
PY
/usr/bin/python3 -m http.server 80 --bind 127.0.0.1 --directory "$dir" >/tmp/theater-saves-http.log 2>&1 &
sleep 1
echo "saves server on 127.0.0.1 (ftp 21, http 80) serving $dir"
