# Stand-in for the game's own content servers (news, sale, box office, film of the day, photo bundles, profile pictures) and the connection check's home page.
"""Serves the files under stubs/www/ by URL path on 127.0.0.1.

Usage: python3 stubs/content_server.py [PORT]   (default 0: a free port)
The first line of stdout is "PORT <n>". Point the game at it with
http_proxy=http://127.0.0.1:<n>. As a proxy, a request for an absolute URL
("GET http://any.host/path?q HTTP/1.1") is served by its path; the host and
the query string are ignored. A folder serves its index.html; anything
missing is a 404.
"""
import os
import posixpath
import sys
import mimetypes
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, unquote

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), "www")


def local_path(target):
    """Maps a request target (a path or an absolute URL) to a file under ROOT, or None."""
    path = unquote(urlsplit(target).path or "/")
    parts = [p for p in posixpath.normpath("/" + path).split("/") if p not in ("", ".", "..")]
    full = os.path.join(ROOT, *parts)
    if os.path.isdir(full):
        full = os.path.join(full, "index.html")
    return full if os.path.isfile(full) else None


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    server_version = "ContentStandIn/1.0"

    def do_GET(self):
        full = local_path(self.path)
        if full is None:
            body = b"404 Not Found\n"
            self.send_response(404)
            self.send_header("Content-Type", "text/plain")
        else:
            with open(full, "rb") as f:
                body = f.read()
            ctype = mimetypes.guess_type(full)[0]
            if ctype is None:
                ctype = "image/png" if body.startswith(b"\x89PNG") else "application/octet-stream"
            elif ctype.startswith("text/"):
                ctype += "; charset=utf-8"
            self.send_response(200)
            self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        pass


def main():
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 0
    mimetypes.add_type("application/octet-stream", ".unity3d")
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    server.daemon_threads = True
    print("PORT %d" % server.server_address[1], flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()


if __name__ == "__main__":
    main()
