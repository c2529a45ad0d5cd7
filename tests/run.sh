#!/usr/bin/env bash
# Builds src and runs the download job against the stand-in image host, stubs/image_host.py.
cd "$(dirname "$0")/.."
tmp=$(mktemp -d)
trap 'kill $stub 2>/dev/null; rm -rf "$tmp"' EXIT
dotnet build src -o "$tmp/bin" -nologo -v q || exit 1

mapfile -t urls < <(grep -o 'https://[^"|]*\.swf' src/Program.cs)
for url in "${urls[@]}"; do
    mkdir -p "$(dirname "$tmp/root/${url#https://*/}")"
    head -c $((RANDOM + 1)) /dev/urandom > "$tmp/root/${url#https://*/}"
done
port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
python3 stubs/image_host.py "$tmp/root" "$port" "$tmp/cert.pem" 2> "$tmp/stub.log" & stub=$!
for _ in $(seq 100); do (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done

run() {  # runs the program in the folder $tmp/$1
    (mkdir -p "$tmp/$1" && cd "$tmp/$1" &&
        HTTPS_PROXY="http://127.0.0.1:$port" SSL_CERT_FILE="$tmp/cert.pem" dotnet "$tmp/bin/Downloader.dll")
}
download() {  # a stale copy is overwritten and every file arrives whole
    mkdir "$tmp/d" && echo stale > "$tmp/d/${urls[0]##*/}" && run d || return 1
    for url in "${urls[@]}"; do cmp "$tmp/d/${url##*/}" "$tmp/root/${url#https://*/}" || return 1; done
}
failing_request() {  # the 10th file is missing: the run fails and only the 9 before it are fetched
    rm "$tmp/root/${urls[9]#https://*/}"
    ! run f 2> /dev/null && [ "$(ls "$tmp/f")" = "$(printf '%s\n' "${urls[@]:0:9}" | sed 's|.*/||' | sort)" ]
}

passed=0 failed=0
for case in download failing_request; do
    if $case; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAILED: $case"; fi
done
echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
