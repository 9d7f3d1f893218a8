#!/usr/bin/env python3
"""Stand-in for the vendor's licence and update server (Sit.CheckUpdateServer, Web.config UpdateServer).

It listens on loopback and answers the three pages the shop calls:
  InceptCDKey.aspx?action=CheckUser  the periodic licence check (Submit.ExecValidStart): always "1", a refusal
  InceptCDKey.aspx?action=newuser    the CD-key activation (Submit.ExecActiveStart): always "4", a refused key
  Incept.aspx?key=...                usage data (Submit.ExecSubmitStart) and error reports (Error.ExecuteError),
                                     both through TWeb.SubmitData: taken and answered "OK"
It never accepts a licence and makes no key. Each request is kept in the log as one JSON line
(time, kind, page, query, form, answer); CD keys are masked there as the shop masks them in its own log.

    python3 update_server.py --port 8091 --log run/.state/licence.log
"""
import argparse
import datetime
import json
import sys
import threading
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

ENCODING = "gb2312"  # TWeb.SendData encodes its form and decodes the answer with Sit.CurrentEncoding
log_lock = threading.Lock()


def fields(text):
    pairs = urllib.parse.parse_qsl(text, keep_blank_values=True, encoding=ENCODING, errors="replace")
    return {k: ("***" if k.lower() in ("cdkey", "encdkey") and v else v) for k, v in pairs}


class Handler(BaseHTTPRequestHandler):
    server_version = "UpdateServerStandIn/1.0"

    def do_GET(self):
        self.answer_request(b"")

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        self.answer_request(self.rfile.read(length) if length else b"")

    def answer_request(self, body):
        url = urllib.parse.urlsplit(self.path)
        page = url.path.rsplit("/", 1)[-1]
        query = fields(url.query)
        form = fields(body.decode("ascii", "replace"))
        action = query.get("action", "").lower()
        status = 200
        if page.lower() == "inceptcdkey.aspx" and action == "checkuser":
            kind, answer = "licence check", "1"  # 1: 商品不合法
        elif page.lower() == "inceptcdkey.aspx" and action == "newuser":
            kind, answer = "activation", "4"  # 4: CD-Key不正确
        elif page.lower() == "inceptcdkey.aspx":
            kind, answer = "unknown action", "0"  # 0: 未知错误
        elif page.lower() == "incept.aspx":
            kind, answer = ("error report" if form.get("haveError") == "true" else "usage data"), "OK"
        else:
            kind, answer, status = "not found", "", 404
        entry = {"time": datetime.datetime.now().isoformat(timespec="seconds"), "kind": kind,
                 "method": self.command, "page": page, "query": query, "form": form, "answer": answer}
        with log_lock, open(self.server.log, "a", encoding="utf-8") as f:
            f.write(json.dumps(entry, ensure_ascii=False) + "\n")
        data = answer.encode(ENCODING)
        self.send_response(status)
        self.send_header("Content-Type", "text/plain; charset=" + ENCODING)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, format, *args):
        pass


def main():
    parser = argparse.ArgumentParser(description="Licence and update server stand-in")
    parser.add_argument("--host", default="127.0.0.1")
    parser.add_argument("--port", type=int, default=8091, help="0 picks a free port")
    parser.add_argument("--log", default="licence.log")
    args = parser.parse_args()
    server = ThreadingHTTPServer((args.host, args.port), Handler)
    server.daemon_threads = True
    server.log = args.log
    print(server.server_address[1], flush=True)  # the port, for callers that asked for a free one
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    sys.exit(main())
