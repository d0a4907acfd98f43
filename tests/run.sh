#!/usr/bin/env bash
# Builds the program, then runs it as a user does, each case in a fresh folder, and checks what it prints.
cd "$(dirname "$0")/.." || exit 1
dotnet build -nologo -v q || exit 1
program="$PWD/bin/Debug/net10.0/Program.dll"
hour=$(date +%-H)
root=$(mktemp -d)
trap 'rm -rf "$root"' EXIT
passed=0 failed=0

fresh() { cd "$(mktemp -d -p "$root")" && dir=$(pwd -P); }
wallpaper() { grep -qFx "user32: SystemParametersInfo action 20, picture $1, flags 3" <<<"$out"; }
report() {
    if [ "$2" = 0 ]; then passed=$((passed + 1)); echo "ok: $1"
    else failed=$((failed + 1)); echo "FAIL: $1"; printf '%s\n' "$out"; fi
}

fresh; touch sun.jpg moon.jpg
printf 'sun.jpg\r\n%s\r\nmoon.jpg\r\n%s\r\n' $hour $((hour + 1)) > .conf
out=$(dotnet "$program")
[ "$(head -4 <<<"$out")" = "$(printf 'sun.jpg\n%s\nmoon.jpg\n%s' $hour $((hour + 1)))" ] && wallpaper "$dir\\sun.jpg"
report "settings from a CRLF .conf, the day picture set" $?

fresh; touch sun.jpg moon.jpg
printf 'sun.jpg\n%s\nmoon.jpg\n%s\n' $((hour - 1)) $hour > .conf
out=$(dotnet "$program")
wallpaper "$dir\\moon.jpg"
report "the night picture from the hour the night begins" $?

fresh; mkdir pics; touch pics/sun.jpg pics/moon.jpg
printf '%s\n%s\n%s\n%s\n' "$dir/pics/sun.jpg" $hour "$dir/pics/moon.jpg" $((hour + 1)) > .conf
out=$(dotnet "$program")
wallpaper "$dir/pics/sun.jpg"
report "an absolute picture path in .conf, passed on as written" $?

fresh; touch day night
if [ $hour -ge 7 ] && [ $hour -lt 19 ]; then picture=day; else picture=night; fi
out=$(dotnet "$program")
wallpaper "$dir\\$picture"
report "without .conf, the default $picture picture" $?

fresh
out=$(timeout 8 script -qec "dotnet '$program'" /dev/null < <(sleep 12) 2>/dev/null)
[ $? = 124 ] && grep -q 'No Image' <<<"$out" && ! grep -q user32: <<<"$out"
report "a missing picture: No Image, and a wait for a key" $?

echo "$passed passed, $failed failed"
[ $failed = 0 ]
