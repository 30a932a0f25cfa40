#!/usr/bin/env bash
# Starts the editor under Mono: builds it if needed, links Debian's ffmpeg and mencoder beside
# the program, and runs under xvfb-run when there is no display.
set -e
cd "$(dirname "$0")"
bin=QuataLia.AdPlayListEditor/bin/Debug/net48
if [ ! -f "$bin/QuataLia.AdPlayListEditor.exe" ]; then
    dotnet build QuataLia.AdPlayListEditor/QuataLia.AdPlayListEditor.csproj -c Debug -nologo -v q
fi
for tool in ffmpeg mencoder; do
    [ -x "/usr/bin/$tool" ] && ln -sf "/usr/bin/$tool" "$bin/$tool"
done
export MONO_IOMAP=all
if [ -z "${DISPLAY:-}" ]; then
    exec xvfb-run -a -s "-screen 0 1400x900x24" mono "$bin/QuataLia.AdPlayListEditor.exe" "$@"
fi
exec mono "$bin/QuataLia.AdPlayListEditor.exe" "$@"
