#!/usr/bin/env bash
# Builds every part and runs the tests under Mono, inside a virtual X display for the WinForms parts.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build GarneTix.slnx -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# A home folder of the run's own: Mono's file dialogs keep their last folder in ~/.mono, which an
# earlier run may have left pointing at a folder that no longer exists, stopping the next on a message box.
test_home=$(mktemp -d)
set +e
HOME="$test_home" MONO_IOMAP=all xvfb-run -a mono "$runner" tests/GarneTix.Tests/bin/Debug/net48/GarneTix.Tests.dll -noshadow -parallel none 2>&1 | tee /tmp/garnetix-tests.log
status=${PIPESTATUS[0]}
rm -rf "$test_home"
set -e
summary=$(grep -E 'Total: [0-9]+' /tmp/garnetix-tests.log | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Errors: ([0-9]+), Failed: ([0-9]+).*/\1 \2/' <<<"$summary" | awk '{print $1+$2}')
echo "tests: $((total - failed)) passed, $failed failed"
exit "$status"
