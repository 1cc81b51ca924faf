#!/usr/bin/env bash
# Stand-in for the real internet endpoints used in runs and tests: runs a command with every
# HTTP(S)/WebSocket request of .NET going to stubs/EndpointProxy (loopback only) instead of the internet.
#
# Usage:  stubs/with-endpoints.sh ROOT_DIR -- command [args...]
#         stubs/with-endpoints.sh command [args...]
# The first form is taken when the 2nd argument is "--". In the second, ROOT_DIR is $ENDPOINT_ROOT,
# else tests/endpoints under the repository root. A relative ROOT_DIR is taken from the current
# directory; a missing one is allowed (everything but the special hosts and tiles answers 404). What ROOT_DIR holds: see the header of
# stubs/EndpointProxy/Program.cs (ROOT/host/path, ROOT/host/path@query, WebSocket folders, tiles).
#
# Steps: builds stubs/EndpointProxy (dotnet build -c Release, quietly) when its dll is missing or older
# than its sources (or uses $ENDPOINT_PROXY_DLL), starts it on a free 127.0.0.1 port, waits for its
# port file, then runs the command with
#   HTTPS_PROXY / https_proxy / HTTP_PROXY / http_proxy = http://127.0.0.1:PORT
#   NO_PROXY / no_proxy = 127.0.0.1,localhost   (ALL_PROXY / all_proxy unset)
#   SSL_CERT_FILE = the proxy's CA certificate (PEM), also in ENDPOINT_CA_FILE; ENDPOINT_PROXY_PORT = PORT
# stops the proxy on exit and exits with the command's exit code.
# The proxy's own log (one line per request) goes to $ENDPOINT_PROXY_LOG if set, else to a temporary
# file that is printed on stderr only when the proxy fails to start. $ENDPOINT_CRASH_LOG, if set, is
# passed as --crash-log (default ROOT/crash-reports.log).
set -euo pipefail

here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
repo="$(cd "$here/.." && pwd)"
proj="$here/EndpointProxy"

root=""
if [[ $# -ge 2 && "$2" == "--" ]]; then root="$1"; shift 2; fi
[[ $# -gt 0 ]] || { echo "usage: $0 ROOT_DIR -- command [args...] | $0 command [args...]" >&2; exit 2; }
root="${root:-${ENDPOINT_ROOT:-$repo/tests/endpoints}}"
root="$(realpath -m "$root")"

dll="${ENDPOINT_PROXY_DLL:-$proj/bin/Release/net10.0/EndpointProxy.dll}"
if [[ -z "${ENDPOINT_PROXY_DLL:-}" ]]; then
  if [[ ! -f "$dll" ]] || [[ -n "$(find "$proj" -maxdepth 1 \( -name '*.cs' -o -name '*.csproj' \) -newer "$dll")" ]]; then
    if ! out="$(dotnet build "$proj/EndpointProxy.csproj" -c Release -nologo -v q 2>&1)"; then
      printf '%s\n' "$out" >&2; echo "with-endpoints: building EndpointProxy failed" >&2; exit 1
    fi
  fi
fi

tmp="$(mktemp -d "${TMPDIR:-/tmp}/endpoints.XXXXXX")"
log="${ENDPOINT_PROXY_LOG:-$tmp/proxy.log}"
pid=""
cleanup() {
  if [[ -n "$pid" ]]; then kill "$pid" 2>/dev/null || true; wait "$pid" 2>/dev/null || true; fi
  rm -rf "$tmp"
}
trap cleanup EXIT
trap 'exit 130' INT
trap 'exit 143' TERM

extra=()
[[ -n "${ENDPOINT_CRASH_LOG:-}" ]] && extra+=(--crash-log "$ENDPOINT_CRASH_LOG")
dotnet "$dll" --port 0 --root "$root" --ca-file "$tmp/ca.pem" --port-file "$tmp/port" "${extra[@]}" >>"$log" 2>&1 </dev/null &
pid=$!

for _ in $(seq 1 300); do
  [[ -s "$tmp/port" ]] && break
  if ! kill -0 "$pid" 2>/dev/null; then
    echo "with-endpoints: EndpointProxy exited before it was ready:" >&2; cat "$log" >&2 || true; exit 1
  fi
  sleep 0.1
done
[[ -s "$tmp/port" ]] || { echo "with-endpoints: EndpointProxy not ready after 30 s" >&2; cat "$log" >&2 || true; exit 1; }
port="$(tr -d '[:space:]' <"$tmp/port")"

export HTTPS_PROXY="http://127.0.0.1:$port" https_proxy="http://127.0.0.1:$port"
export HTTP_PROXY="http://127.0.0.1:$port" http_proxy="http://127.0.0.1:$port"
export NO_PROXY="127.0.0.1,localhost" no_proxy="127.0.0.1,localhost"
unset ALL_PROXY all_proxy
export SSL_CERT_FILE="$tmp/ca.pem" ENDPOINT_CA_FILE="$tmp/ca.pem" ENDPOINT_PROXY_PORT="$port"

rc=0
"$@" || rc=$?
exit "$rc"
