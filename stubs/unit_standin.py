#!/usr/bin/env python3
"""Device stand-in, not part of the program: a control unit on a pseudo-terminal.

It links a pty at a path (default /dev/ttyUSB0, so SerialPort.GetPortNames lists it) and
answers the requests of src/CleanCash (Api/Classes/CcspComposer.cs) with frames as
Api/Classes/CcspMessage.cs reads them. It keeps no real journal: a control code is a hash of
the receipt's fields, the identity and the statuses. On SIGUSR1 it sends its error log unasked,
as a unit switched on in log mode does. Mono needs stubs/ptyioctl.so preloaded to open the pty.

  python3 stubs/unit_standin.py [--link PATH] [--identity ID] [--firmware VERSION]
      [--pos IDS] [--error CODE DATE TIME]...
"""
import argparse
import hashlib
import os
import pty
import select
import signal
import sys
import tty

ACK, NAK_LRC, NAK_NAME, NAK_DATA, NAK_SEQUENCE = "ACK", 1, 2, 3, 4


def frame(name, *fields):
    body = name + "#" + "".join(f + "#" for f in fields)
    head = "#!#%03X#" % (len(body) + 10) + body
    lrc = 0
    for c in head:
        lrc ^= ord(c) & 0xFF
    return head + "%02X\r" % lrc


class Unit:
    def __init__(self, args):
        self.identity = args.identity
        self.firmware = args.firmware
        self.pos = args.pos
        self.errors = args.error or []
        self.type_a = self.identity[9:10] == "0"
        self.header = None

    def log(self):
        lines = ["POS=" + self.pos]
        lines += ["%s;%s;%s" % (date, time, code) for code, date, time in self.errors]
        lines.append("### END ###")
        return "".join(line + "\r\n" for line in lines)

    def control_code(self, fields):
        text = "|".join(list(fields) + [self.identity, "0", "0"])
        return hashlib.sha1(text.encode("latin-1")).hexdigest().upper()

    def answer(self, request):
        """Returns what the unit writes back for one frame."""
        if not request.startswith("#!#") or len(request) < 11:
            return frame("NAK", str(NAK_DATA))
        try:
            length = int(request[3:6], 16)
            lrc = int(request[-2:], 16)
        except ValueError:
            return frame("NAK", str(NAK_DATA))
        check = 0
        for c in request[:-2]:
            check ^= ord(c) & 0xFF
        if check != lrc:
            return frame("NAK", str(NAK_LRC))
        if length != len(request) + 1:
            return frame("NAK", str(NAK_DATA))
        parts = request[7:-2].split("#")[:-1]
        name, fields = parts[0], parts[1:]

        if name == "IQ":
            # identity, protocol version, firmware version
            return frame("IR", self.identity, "1", self.firmware)
        if name == "SIQ":
            return frame("SIR", "0", "0000")
        if name == "SXQ" and not self.type_a:
            return frame("SRX", "0", "0000", "0")
        if name == "SP" and len(fields) == 1:
            self.pos = fields[0]
            return frame(ACK)
        if name == "ELQ":
            return frame(ACK) + self.log()
        if self.type_a and name == "STR":
            self.header = None
            return frame(ACK)
        if self.type_a and name == "RH":
            if len(fields) != 11:
                return frame("NAK", str(NAK_DATA))
            self.header = fields
            return frame(ACK)
        if self.type_a and name == "SQ":
            if self.header is None:
                return frame("NAK", str(NAK_SEQUENCE))
            header, self.header = self.header, None
            return frame("SR", self.control_code(header))
        if not self.type_a and name == "RR":
            if len(fields) != 13:
                return frame("NAK", str(NAK_DATA))
            return frame("RRR", self.control_code(fields[1:12]), self.identity, "0", "0")
        return frame("NAK", str(NAK_NAME))


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--link", default="/dev/ttyUSB0", help="path the pty is linked at")
    parser.add_argument("--identity", default="RIHTT00010000001",
                        help="unit identity; its tenth character gives the type (0 = A)")
    parser.add_argument("--firmware", default="P1.1.0 L1", help="firmware version string")
    parser.add_argument("--pos", default="1234", help="register ids heading the log")
    parser.add_argument("--error", nargs=3, action="append", metavar=("CODE", "DATE", "TIME"),
                        help="an error line of the log, e.g. 1010003 2024-05-01 10:15:00")
    args = parser.parse_args()
    unit = Unit(args)

    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.islink(args.link):
        os.unlink(args.link)
    os.symlink(os.ttyname(slave), args.link)

    stream = []
    signal.signal(signal.SIGUSR1, lambda *_: stream.append(True))
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print("unit %s on %s" % (args.identity, args.link), flush=True)

    buffer = ""
    try:
        while True:
            try:
                readable = select.select([master], [], [], 0.2)[0]
            except InterruptedError:
                readable = []
            if stream:
                stream.clear()
                os.write(master, unit.log().encode("latin-1"))
            if not readable:
                continue
            buffer += os.read(master, 4096).decode("latin-1")
            while "\r" in buffer:
                request, buffer = buffer.split("\r", 1)
                request = request.lstrip("\n")
                if request:
                    os.write(master, unit.answer(request).encode("latin-1"))
    finally:
        if os.path.islink(args.link):
            os.unlink(args.link)


if __name__ == "__main__":
    main()
