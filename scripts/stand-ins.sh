# Sourced by the scripts beside it: starts the MongoDB stand-in and the FTP server on 127.0.0.1 and
# stops them when the calling script exits, whatever its outcome.
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
MONGOD_PORT="${MONGOD_PORT:-27217}"
FTP_PORT="${FTP_PORT:-2121}"
# The FTP server's folder; the tests read the uploaded files back from it.
export FTP_ROOT="$ROOT/tests/Common.Tests/bin/ftp-root"
STAND_IN_PIDS=()

stop_stand_ins() {
  for pid in "${STAND_IN_PIDS[@]}"; do kill "$pid" 2>/dev/null || true; done
}
trap stop_stand_ins EXIT

wait_for_port() {
  for _ in $(seq 1 100); do
    (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
    sleep 0.1
  done
  echo "nothing listens on 127.0.0.1:$1" >&2
  return 1
}

start_mongod() {
  (cd "$ROOT/stubs/mongod" && npm ci --silent --no-audit --no-fund)
  node "$ROOT/stubs/mongod/server.js" "$MONGOD_PORT" &
  STAND_IN_PIDS+=("$!")
  wait_for_port "$MONGOD_PORT"
}

# A real FTP server (Debian's python3-pyftpdlib) with the user and password of the test settings.
start_ftp() {
  if ! /usr/bin/python3 -c "import pyftpdlib" 2>/dev/null; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq python3-pyftpdlib >/dev/null
  fi
  rm -rf "$FTP_ROOT" && mkdir -p "$FTP_ROOT"
  /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p "$FTP_PORT" -w -d "$FTP_ROOT" -u bot -P secret 2>/dev/null &
  STAND_IN_PIDS+=("$!")
  wait_for_port "$FTP_PORT"
}
