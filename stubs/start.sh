#!/usr/bin/env bash
# Starts the app on the stand-in phone (stubs/Host) against the stand-in website (stubs/site).
cd "$(dirname "$0")/.."
python3 -m http.server 8765 --bind 127.0.0.1 --directory stubs/site >/dev/null 2>&1 &
site=$!
trap 'kill $site' EXIT
DAILYFICTION_WEBSITE_URL=${DAILYFICTION_WEBSITE_URL:-http://127.0.0.1:8765/} dotnet run --project stubs/Host
