#!/bin/bash
# Builds the stand-in for the imagery SDK's native core libNatQUAVENIA.so (gcc) into bin/, and makes the sample
# data source bin/sample (python3 make_sample.py) unless it is newer than the script.
set -e
cd "$(dirname "$0")"
mkdir -p bin
gcc -shared -fPIC -O2 -Wall -o bin/libNatQUAVENIA.so NatQUAVENIA.c -lm -lpthread
[ bin/sample/source.ini -nt make_sample.py ] || python3 make_sample.py bin/sample
