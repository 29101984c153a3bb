#!/usr/bin/env bash
# Stand-in for an installed SinKey (what the Velopack installer leaves on a Windows machine), so the
# update service can run under Mono. Lays out, as Velopack's locator expects it:
#   <root>/Update.exe          a stand-in for Velopack's updater: it applies nothing, it appends
#                              each call's arguments as one line to <root>/Update.exe.log
#   <root>/current/            the built program (src/bin/Debug/net48), the Win32 stand-in
#                              libraries (stubs/win32/*.so), a copy of the mono binary (Velopack
#                              takes the install folder from the process path) and sq.version,
#                              the manifest naming the installed id, version, channel and main exe
#   <root>/packages/           where downloaded updates go (emptied: the stand-in Update.exe
#                              applies nothing, so a package left there would make Velopack
#                              call Update.exe again at every start)
# Usage: stubs/velopack/make-installed.sh <root> [channel]   (after `dotnet build src`)
# Start: <root>/current/mono <root>/current/SinKey.exe
set -euo pipefail
repo="$(cd "$(dirname "$0")/../.." && pwd)"
root="${1:?usage: $0 <root> [channel]}"
channel="${2:-stable}"
build="$repo/src/bin/Debug/net48"
[ -f "$build/SinKey.exe" ] || { echo "Build first: dotnet build src" >&2; exit 1; }
version="$(sed -n 's:.*<Version>\(.*\)</Version>.*:\1:p' "$repo/src/SinKey.csproj")"

rm -rf "$root/packages" "$root/Update.exe.log"
mkdir -p "$root/current" "$root/packages"
root="$(cd "$root" && pwd)"
cp -r "$build/." "$root/current/"
[ -f "$repo/stubs/win32/Makefile" ] && make -s -C "$repo/stubs/win32"
cp "$repo"/stubs/win32/*.so "$root/current/" 2>/dev/null || echo "warning: no stubs/win32/*.so to copy" >&2
cp -L "$(command -v mono)" "$root/current/mono"

cat > "$root/current/sq.version" <<NUSPEC
<?xml version="1.0" encoding="utf-8"?>
<package xmlns="http://schemas.microsoft.com/packaging/2010/07/nuspec.xsd">
  <metadata>
    <id>SinKey</id>
    <version>$version</version>
    <channel>$channel</channel>
    <mainExe>SinKey.exe</mainExe>
  </metadata>
</package>
NUSPEC

cat > "$root/Update.exe" <<'UPDATE'
#!/bin/sh
# Stand-in for Velopack's Update.exe: writes down how it was called, applies nothing.
echo "$*" >> "$(dirname "$0")/Update.exe.log"
UPDATE
chmod +x "$root/Update.exe"
echo "SinKey $version ($channel) laid out in $root; start: $root/current/mono $root/current/SinKey.exe"
