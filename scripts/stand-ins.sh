# Sourced by the scripts beside it: starts the MongoDB stand-in on 127.0.0.1 and stops it when the
# calling script exits, whatever its outcome.
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
MONGOD_PORT="${MONGOD_PORT:-27217}"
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
