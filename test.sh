#!/bin/bash
# Installs what is missing, builds, starts everything on a fresh database and runs the tests.
set -e
cd "$(dirname "$0")"
FRESH=1 bash start.sh
dotnet test tests/ExchangeAdmin.Tests -nologo
