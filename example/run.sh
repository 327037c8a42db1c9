#!/usr/bin/env bash
# Starts the game: builds, starts the server stand-in on loopback, runs the game with http_proxy
# pointing at it (typed commands on standard input), then stops the stand-in.
# Settings: AD_CONFIG (the ad config text the stand-in answers, default 1), COUNTRY (default Other),
# PORT (default 5080); an argument "full" starts the full version.
set -e
cd "$(dirname "$0")/.."
dotnet build example/Example.csproj -v q -nologo -clp:NoSummary >&2
dotnet build stubs/Servers/Servers.csproj -v q -nologo -clp:NoSummary >&2
port=${PORT:-5080}
dotnet stubs/Servers/bin/Debug/net10.0/Servers.dll --urls "http://127.0.0.1:$port" \
	--AdConfig "${AD_CONFIG:-1}" --Country "${COUNTRY:-Other}" --Logging:LogLevel:Default Warning >&2 &
server=$!
trap 'kill $server' EXIT
for _ in $(seq 100); do (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done
http_proxy="http://127.0.0.1:$port" dotnet example/bin/Debug/net10.0/Example.dll "$@"
