#!/bin/bash
# Runs the built Notify.exe under Mono on the X display given (xvfb-run gives one), as a user would:
# finds the balloon and the error message box by their window names with xdotool and clicks them.
cd "$(dirname "$0")/.." || exit 1
N="mono src/Notification/bin/Debug/net48/Notify.exe" S="PATH=$PWD/stubs:$PATH" pass=0 fail=0
# Starts the program through env; what it and all it starts print on stdout, then its exit code, go to $out.
start() { out=$(mktemp); { env "$@"; echo "exit $?"; } | cat >"$out" & pid=$!; }
find_window() { w=$(timeout 15 xdotool search --sync --onlyvisible --name "$1"); }
click() { find_window "$1" && xdotool mousemove --window "$w" 5 5 click 1; }
# Waits up to $1 seconds for the program and all it started to end, then compares their output with $2.
ends() { timeout "$1" tail --pid=$pid -f /dev/null && [ "$(sort "$out")" = "$(printf "$2" | sort)" ]; }
check() { if "$1"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1"; cat "$out"; fi; pkill -f Notify.exe; wait; }

click_selects_path() { start "$S" $N T 'line1\nline2' info '/tmp/a b.txt'; click '^line1line2$' && ends 5 'exit 0\n/select,/tmp/a b.txt'; }
wrong_count_closes_by_itself() { start "$S" $N T M info; find_window '^Invalid arguments$' && ends 20 'exit 0'; }
click_without_path_starts_nothing() { start "$S" $N; click '^Invalid arguments$' && ends 5 'exit 0'; }
explorer_missing_shows_error() { start $N T M info /tmp/x; click '^M$' && click '^OK$' && ends 5 'exit 0'; }
no_display_exits_quietly() { start -u DISPLAY $N T M info /tmp/x; ends 3 'exit 0'; }

for t in click_selects_path wrong_count_closes_by_itself click_without_path_starts_nothing explorer_missing_shows_error no_display_exits_quietly
do
	check $t
done
echo "$pass passed, $fail failed"
[ $fail = 0 ]
