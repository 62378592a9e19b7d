#!/usr/bin/env python3
"""Stand-in for the two servers that PubNativeAd asks, which cannot be reached here: the public IP
service and the ad network's native ad API. With WWW_HOST pointed at it, both fixed hosts reach it.

    python3 stubs/adserver.py PORT DIR

serves on 127.0.0.1 only. / answers the caller's address, as the IP service does;
/api/partner/v2/promotions/native answers DIR/native.json; any other path answers that file of DIR
(the images and the beacon), or 404. Each request line is logged, query included.
"""
import http.server
import os
import sys


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        path = self.path.split("?")[0]
        if path == "/":
            body = self.client_address[0].encode()
        else:
            name = "native.json" if path == "/api/partner/v2/promotions/native" else os.path.basename(path)
            file = os.path.join(sys.argv[2], name)
            if not os.path.isfile(file):
                self.send_error(404)
                return
            with open(file, "rb") as f:
                body = f.read()
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
