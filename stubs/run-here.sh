#!/usr/bin/env bash
# Starts the game on this machine, which has no display, sound card or controller: a virtual X
# display (xvfb-run, display :99 unless DISPLAY_NUMBER says otherwise), OpenAL's null output, and
# the virtual pad (stubs/VirtualPad) reading commands from the FIFO named by VIRTUAL_PAD
# (default /tmp/hackysack-pad).
set -e
cd "$(dirname "$0")/.."
dotnet build HackySack.sln -v q -nologo
pad=${VIRTUAL_PAD:-/tmp/hackysack-pad}
[ -p "$pad" ] || mkfifo "$pad"
ALSOFT_DRIVERS=null VIRTUAL_PAD="$pad" DOTNET_STARTUP_HOOKS="$PWD/stubs/VirtualPad/bin/Debug/net10.0/VirtualPad.dll" \
  xvfb-run -n "${DISPLAY_NUMBER:-99}" -s "-screen 0 1280x720x24 -ac" dotnet 001_HackySack/bin/Debug/net10.0/HackySack.dll
