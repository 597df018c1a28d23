#!/usr/bin/env python3
"""Stand-in for the web application's print service (the real server can't be had here).

Usage: python3 stubs/print_server.py PORT   (binds 127.0.0.1:PORT)

POST /PrintService.asmx answers the SOAP 1.1 calls of alteLio.AlteLio.PrintService:
GetData(strKey) returns the text of stubs/data/<strKey>.xml, or a SOAP Fault when there is
none; heartbeat() returns the server's current time. GET serves the files under stubs/, such as
the QR logo at /upload/01/qr/logo/qrLogo.png and the images of the sample layouts.
"""
import datetime, functools, os, sys
import xml.etree.ElementTree as ET
from http.server import SimpleHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

HERE = os.path.dirname(os.path.abspath(__file__))
TEMPURI = '{http://tempuri.org/}'
ENVELOPE = ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope '
            'xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/"><soap:Body>%s</soap:Body></soap:Envelope>')


class Handler(SimpleHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        action = self.headers.get('SOAPAction', '').strip('"').rsplit('/', 1)[-1]
        status = 200
        if action == 'heartbeat':
            result = datetime.datetime.now().strftime('%Y-%m-%d %H:%M:%S')
        elif action == 'GetData':
            key = ET.fromstring(body).findtext('.//' + TEMPURI + 'strKey') or ''
            path = os.path.join(HERE, 'data', os.path.basename(key) + '.xml')
            if os.path.isfile(path):
                with open(path, encoding='utf-8') as f:
                    result = f.read()
            else:
                status, fault = 500, 'no print data for key ' + key
        else:
            status, fault = 500, 'unknown SOAPAction ' + action
        if status == 200:
            xml = '<{0}Response xmlns="http://tempuri.org/"><{0}Result>{1}</{0}Result></{0}Response>'.format(action, escape(result))
        else:
            xml = '<soap:Fault><faultcode>soap:Server</faultcode><faultstring>%s</faultstring></soap:Fault>' % escape(fault)
        data = (ENVELOPE % xml).encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), functools.partial(Handler, directory=HERE)).serve_forever()
