#!/bin/sh
echo "SampleApp 2.0.0.0"
