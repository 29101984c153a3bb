#!/usr/bin/env bash
# Makes a local Velopack update feed (a folder the settings' UpdateFeedUrl can name) holding one
# newer SinKey: SinKey-<version>-full.nupkg (a zip with the SinKey.nuspec manifest and the release
# notes; the program files are left out, since the stand-in Update.exe applies nothing) and
# releases.<channel>.json listing it with its checksums, size and notes.
# Usage: stubs/velopack/make-feed.sh <feed-folder> [version] [channel] [notes]
#   version defaults to the project's version with the last number raised by one.
set -euo pipefail
repo="$(cd "$(dirname "$0")/../.." && pwd)"
feed="${1:?usage: $0 <feed-folder> [version] [channel] [notes]}"
current="$(sed -n 's:.*<Version>\(.*\)</Version>.*:\1:p' "$repo/src/SinKey.csproj")"
version="${2:-${current%.*}.$(( ${current##*.} + 1 ))}"
channel="${3:-stable}"
notes="${4:-SinKey $version: faster suggestions and fixes.}"

xml_notes="$(printf '%s' "$notes" | sed 's/&/\&amp;/g; s/</\&lt;/g; s/>/\&gt;/g')"
mkdir -p "$feed"
feed="$(cd "$feed" && pwd)"
work="$(mktemp -d)"
cat > "$work/SinKey.nuspec" <<NUSPEC
<?xml version="1.0" encoding="utf-8"?>
<package xmlns="http://schemas.microsoft.com/packaging/2010/07/nuspec.xsd">
  <metadata>
    <id>SinKey</id>
    <version>$version</version>
    <channel>$channel</channel>
    <mainExe>SinKey.exe</mainExe>
    <releaseNotes>$xml_notes</releaseNotes>
  </metadata>
</package>
NUSPEC
file="SinKey-$version-full.nupkg"
rm -f "$feed/$file"
(cd "$work" && zip -q -X "$feed/$file" SinKey.nuspec)
rm -r "$work"

sha1="$(sha1sum "$feed/$file" | cut -d' ' -f1 | tr a-f A-F)"
sha256="$(sha256sum "$feed/$file" | cut -d' ' -f1 | tr a-f A-F)"
size="$(stat -c %s "$feed/$file")"
json_notes="$(printf '%s' "$notes" | sed 's/\\/\\\\/g; s/"/\\"/g')"
cat > "$feed/releases.$channel.json" <<JSON
{"Assets":[{"PackageId":"SinKey","Version":"$version","Type":"Full","FileName":"$file","SHA1":"$sha1","SHA256":"$sha256","Size":$size,"NotesMarkdown":"$json_notes"}]}
JSON
echo "Feed with SinKey $version ($channel) in $feed"
