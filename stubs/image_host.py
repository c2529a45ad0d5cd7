#!/usr/bin/env python3
# Stand-in for the image host that src/Program.cs downloads from. Usage: image_host.py ROOT PORT CERT
# An HTTPS proxy on 127.0.0.1:PORT that answers CONNECT itself, under a fresh self-signed certificate
# for the host in the program's addresses (CERT, its key beside it), and serves the files under ROOT.
import functools, http.server, pathlib, re, ssl, subprocess, sys

root, port, cert = sys.argv[1], int(sys.argv[2]), sys.argv[3]
program = pathlib.Path(__file__).resolve().parent.parent / "src" / "Program.cs"
host = re.search(r"https://([^/]+)/", program.read_text()).group(1)
subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-subj", "/CN=" + host,
                "-addext", "subjectAltName=DNS:" + host, "-keyout", cert + ".key", "-out", cert],
               check=True, capture_output=True)
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.load_cert_chain(cert, cert + ".key")


class Handler(http.server.SimpleHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_CONNECT(self):
        self.send_response(200)
        self.end_headers()
        self.connection = context.wrap_socket(self.connection, server_side=True)
        self.rfile = self.connection.makefile("rb")
        self.wfile = self.connection.makefile("wb")


handler = functools.partial(Handler, directory=root)
http.server.ThreadingHTTPServer(("127.0.0.1", port), handler).serve_forever()
