"""Stand-in for the vendor's VersionCheck SOAP service: a small HTTP server on this machine.

It answers CurrentVersion(productName) over SOAP 1.1 (document/literal) with the version that
versions.txt beside it lists for the product ("name version" a line); a product it doesn't know
gets a SOAP fault.  Usage: python3 server.py [port]   (default 8731, on 127.0.0.1 only)
"""
import http.server
import os
import sys
import xml.etree.ElementTree as ET
from xml.sax.saxutils import escape

NS = "http://www.obnotro.com.au/Downloads/ProjectMonitor/Version"
SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
VERSIONS = os.path.join(os.path.dirname(os.path.abspath(__file__)), "versions.txt")


def current_version(product):
    with open(VERSIONS, encoding="utf-8") as f:
        for line in f:
            parts = line.split()
            if len(parts) == 2 and parts[0] == product:
                return parts[1]
    return None


def envelope(body):
    return ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s"><soap:Body>%s'
            '</soap:Body></soap:Envelope>' % (SOAP, body)).encode("utf-8")


class Handler(http.server.BaseHTTPRequestHandler):
    def do_POST(self):
        request = ET.fromstring(self.rfile.read(int(self.headers.get("Content-Length", 0))))
        name = request.find(".//{%s}CurrentVersion/{%s}productName" % (NS, NS))
        version = current_version(name.text if name is not None else "")
        if version is None:
            status, body = 500, ('<soap:Fault><faultcode>soap:Client</faultcode><faultstring>Unknown product'
                                 '</faultstring><detail/></soap:Fault>')
        else:
            status, body = 200, ('<CurrentVersionResponse xmlns="%s"><CurrentVersionResult>%s'
                                 '</CurrentVersionResult></CurrentVersionResponse>' % (NS, escape(version)))
        data = envelope(body)
        self.send_response(status)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8731
    http.server.HTTPServer(("127.0.0.1", port), Handler).serve_forever()
