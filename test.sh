#!/usr/bin/env bash
# Builds and runs the tests (dotnet test under Xvfb and Mono); prints "N passed, N failed, N skipped".
cd "$(dirname "$0")"
export LANG=C.UTF-8
xvfb-run -a -s "-screen 0 1280x800x24" dotnet test Lanvoza.slnx 2>&1 | tee test.log; rc=${PIPESTATUS[0]}
awk '/^(Passed|Failed)! +- /{gsub(",","");for(i=1;i<=NF;i++){if($i=="Failed:")f+=$(i+1);if($i=="Passed:")p+=$(i+1);if($i=="Skipped:")s+=$(i+1)}} END{printf "%d passed, %d failed, %d skipped\n",p,f,s}' test.log
exit $rc
