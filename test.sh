#!/usr/bin/env bash
# Builds the whole solution and runs every test assembly under Mono.
# Windowed tests need a display: run it as `xvfb-run -a ./test.sh` where there is none.
set -eo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Melleren.slnx -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
# One process per test class: windows and static handlers one class leaves behind don't reach the next.
: > bin/test-output.txt
status=0
run() {
	# and with its own user settings folder (the settings a test saves stay out of the next one)
	XDG_DATA_HOME=$(mktemp -d) mono "$runner" "$@" -noappdomain -parallel none | tee -a bin/test-output.txt || status=1
}
for tests in bin/*.Tests.dll; do
	classes=$(monodis --typedef "$tests" | awk '$2 ~ /Tests$/ && $2 !~ /[\/<]/ { print $2 }')
	others=()
	for class in $classes; do
		run "$tests" -class "$class"
		others+=(-noclass "$class")
	done
	# whatever classes are left, together
	run "$tests" "${others[@]}"
done
# A plain closing line: passed and failed over all test assemblies.
awk -F'[:,]' '/Total: +[0-9]+, Errors:/ { t += $2; e += $4; f += $6; s += $8 }
	END { printf "%d passed, %d failed, %d skipped\n", t - e - f - s, e + f, s; exit (e + f > 0 || t == 0) }' bin/test-output.txt
exit $status
