#!/usr/bin/env bash
# Starts the content server replacement on a free local port, then the example with
# http_proxy pointing at it; the server stops when the example ends.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build example -v q -nologo >/dev/null
coproc SERVER { exec python3 stubs/content_server.py 0; }
trap 'kill $SERVER_PID 2>/dev/null' EXIT
read -r _ port <&"${SERVER[0]}"
http_proxy=http://127.0.0.1:$port dotnet example/bin/Debug/net10.0/Example.dll
