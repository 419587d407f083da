#!/usr/bin/env bash
# Installs what this machine lacks, builds the library, the stand-ins and the tests, and runs
# every test. Run from a fresh clone: bash build-and-test.sh
set -euo pipefail
cd "$(dirname "$0")"

packages="mono-devel libmono-system-web-services4.0-cil libmono-system-management4.0-cil
  libmono-system-windows-forms4.0-cil gcc libx11-dev xvfb xauth"
missing=""
for p in $packages; do
  dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi

gcc -shared -fPIC -O2 -o stubs/olbeng/libOlbEng.so stubs/olbeng/olbeng.c
gcc -shared -fPIC -O2 -o stubs/user32/libuser32.so stubs/user32/user32.c -lX11
mcs -nologo -out:stubs/wsvc/WsvcStub.exe stubs/wsvc/WsvcStub.cs -r:System.Xml

export MONO_IOMAP=all
dotnet build tests -nologo -v q
dotnet build examples/Example -nologo -v q
# The window test needs an X display: Xvfb.
log=$(mktemp)
xvfb-run -a dotnet test tests --no-build -nologo | tee "$log"
# The run's count as a plain closing line: "N passed, N failed".
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\),.*/\2 passed, \1 failed/p' "$log" | tail -n 1
