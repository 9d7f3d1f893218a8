#!/usr/bin/env python3
"""Stand-in for the shop's SMTP server (the SMTP settings: SmtpServerName "host:port", SmtpUserName, SmtpPassword).

A small SMTP server on loopback for runs and tests: EHLO/HELO, AUTH LOGIN and AUTH PLAIN (any account is
accepted; the user name is kept), MAIL FROM, RCPT TO, DATA, RSET, NOOP, QUIT. Nothing is relayed.
  --log   the dialogue, one "C: " / "S: " line each (password lines show as ******)
  --mail  one JSON line for each mail taken: time, auth user, envelope from and to, the decoded
          From/To/Subject headers and the decoded body

    python3 smtp_server.py --port 2525 --log run/.state/smtp.log --mail run/.state/mail.log
"""
import argparse
import base64
import datetime
import email
import email.policy
import json
import socketserver
import sys
import threading

log_lock = threading.Lock()


class Session(socketserver.StreamRequestHandler):
    timeout = 60

    def write_log(self, line):
        with log_lock, open(self.server.log, "a", encoding="utf-8") as f:
            f.write(line + "\n")

    def reply(self, text):
        self.write_log("S: " + text.replace("\r\n", "\nS: "))
        self.wfile.write((text + "\r\n").encode("ascii"))

    def read_line(self, secret=False):
        raw = self.rfile.readline(65536)
        if not raw:
            return None
        line = raw.rstrip(b"\r\n").decode("latin-1")
        shown = "******" if secret else line
        if line.upper().startswith("AUTH PLAIN "):
            shown = line[:11] + "******"
        self.write_log("C: " + shown)
        return line

    def handle(self):
        self.write_log("-- connection from %s:%d at %s" % (self.client_address + (datetime.datetime.now().isoformat(timespec="seconds"),)))
        user, sender, recipients = "", None, []
        self.reply("220 localhost SMTP stand-in ready")
        try:
            while True:
                line = self.read_line()
                if line is None:
                    return
                verb, _, arg = line.partition(" ")
                verb = verb.upper()
                if verb == "EHLO":
                    self.reply("250-localhost\r\n250-AUTH LOGIN PLAIN\r\n250 8BITMIME")
                elif verb == "HELO":
                    self.reply("250 localhost")
                elif verb == "AUTH":
                    user = self.authenticate(arg)
                    if user is None:
                        return
                elif verb == "MAIL" and arg.upper().startswith("FROM:"):
                    sender, recipients = arg[5:].strip().strip("<>"), []
                    self.reply("250 OK")
                elif verb == "RCPT" and arg.upper().startswith("TO:"):
                    if sender is None:
                        self.reply("503 MAIL first")
                    else:
                        recipients.append(arg[3:].strip().strip("<>"))
                        self.reply("250 OK")
                elif verb == "DATA":
                    if not recipients:
                        self.reply("503 RCPT first")
                        continue
                    self.reply("354 End data with <CR><LF>.<CR><LF>")
                    data = self.read_data()
                    if data is None:
                        return
                    self.keep(user, sender, recipients, data)
                    sender, recipients = None, []
                    self.reply("250 OK queued")
                elif verb == "RSET":
                    sender, recipients = None, []
                    self.reply("250 OK")
                elif verb == "NOOP":
                    self.reply("250 OK")
                elif verb == "QUIT":
                    self.reply("221 Bye")
                    return
                else:
                    self.reply("502 Command not implemented")
        except (OSError, ValueError) as e:
            self.write_log("-- closed: %s" % e)

    def authenticate(self, arg):
        mechanism, _, initial = arg.partition(" ")
        mechanism = mechanism.upper()
        try:
            if mechanism == "LOGIN":
                self.reply("334 VXNlcm5hbWU6")  # "Username:"
                name = self.read_line()
                if name is None:
                    return None
                self.reply("334 UGFzc3dvcmQ6")  # "Password:"
                if self.read_line(secret=True) is None:
                    return None
                user = base64.b64decode(name).decode("utf-8", "replace")
            elif mechanism == "PLAIN":
                if not initial:
                    self.reply("334 ")
                    initial = self.read_line(secret=True)
                    if initial is None:
                        return None
                user = base64.b64decode(initial).split(b"\0")[1].decode("utf-8", "replace")
            else:
                self.reply("504 Unrecognized authentication type")
                return ""
        except (ValueError, IndexError):
            self.reply("501 Cannot decode")
            return ""
        self.reply("235 Authentication successful")
        return user

    def read_data(self):
        lines = []
        while True:
            raw = self.rfile.readline(1 << 20)
            if not raw:
                return None
            line = raw.rstrip(b"\r\n")
            if line == b".":
                break
            lines.append(line[1:] if line.startswith(b"..") else line)
        self.write_log("C: (%d lines of mail) ." % len(lines))
        return b"\r\n".join(lines) + b"\r\n"

    def keep(self, user, sender, recipients, data):
        message = email.message_from_bytes(data, policy=email.policy.default)
        try:
            body = message.get_content() if not message.is_multipart() else ""
        except (LookupError, ValueError):
            body = ""
        entry = {"time": datetime.datetime.now().isoformat(timespec="seconds"), "auth": user,
                 "from": sender, "to": recipients, "headerFrom": str(message.get("From", "")),
                 "headerTo": str(message.get("To", "")), "subject": str(message.get("Subject", "")), "body": body}
        with log_lock, open(self.server.mail, "a", encoding="utf-8") as f:
            f.write(json.dumps(entry, ensure_ascii=False) + "\n")


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


def main():
    parser = argparse.ArgumentParser(description="SMTP server stand-in")
    parser.add_argument("--host", default="127.0.0.1")
    parser.add_argument("--port", type=int, default=2525, help="0 picks a free port")
    parser.add_argument("--log", default="smtp.log")
    parser.add_argument("--mail", default="mail.log")
    args = parser.parse_args()
    server = Server((args.host, args.port), Session)
    server.log, server.mail = args.log, args.mail
    print(server.server_address[1], flush=True)  # the port, for callers that asked for a free one
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    sys.exit(main())
