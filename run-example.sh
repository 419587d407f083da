#!/usr/bin/env bash
# Runs the example: bash run-example.sh FOLDER-TO-BACK-UP FOLDER-TO-RESTORE-TO
# Builds the engine stand-in and the example first (run build-and-test.sh once on a new machine to
# install what it needs), and starts with an empty example data folder.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
gcc -shared -fPIC -O2 -o "$here/stubs/olbeng/libOlbEng.so" "$here/stubs/olbeng/olbeng.c"
dotnet build "$here/examples/Example" -nologo -v q >/dev/null
rm -rf /tmp/velbeza-example
MONO_IOMAP=all mono "$here/examples/Example/bin/Debug/net48/Example.exe" "$@"
