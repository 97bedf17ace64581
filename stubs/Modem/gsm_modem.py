#!/usr/bin/env python3
# Stand-in for a GSM modem device on a pseudo-terminal (stubs/Modem). It is not part of either program: it gives
# the Gateway's serial port something to open that answers the standard AT commands (3GPP 27.005/27.007) as a GSM
# modem does. Every answer is computed from what it is sent; nothing is canned.
#
# Start:  python3 stubs/Modem/gsm_modem.py --link /tmp/gsm-modem0 [--control /tmp/gsm-modem0.ctl] [--log FILE]
#         [--report-delay 1.0]     and set PORT.n.PORT=/tmp/gsm-modem0 in gateway.conf.
# Stop:   kill its pid (SIGTERM or SIGINT/Ctrl-C); it removes the link and the control FIFO on the way out.
# Mono's SerialPort opens the link name as it is, but throws on any pty unless the program runs with
# LD_PRELOAD=bin/ptylines.so (see ptylines.c: a pty has no DTR/RTS lines for SerialPort.Open to set).
# --link     symlink made to the pty's slave (/dev/pts/N).
# --control  FIFO (default <link>.ctl), one command a line:
#              SMS <number> <text>   an incoming message from <number> (+ and digits), stored or routed per CNMI
#              STATUS <hex>          status octet of the status reports made from now on (default 00 = delivered)
# --log      every sent message is appended as one line: "yyyy-MM-dd HH:mm:ss<TAB>number<TAB>text" (newline as \n).
# Memories: received SMS-DELIVERs go to "SM", SMS-STATUS-REPORTs to "SR" (30 places each); the first AT+CPMS memory
# is the one CMGL/CMGR/CMGD work on. CNMI mt=2 and ds=1 route directly (+CMT/+CDS) without storing, as 27.005 says.
# Character sets "GSM" and "IRA" both pass text as plain 8-bit characters ('?' for what latin-1 lacks); "UCS2" as hex.
import argparse, csv, datetime, os, pty, re, select, signal, sys, threading, tty

GSM7 = ("@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞ\x1bÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?"
        "¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà")
GSM7_EXT = {0x0A: '\f', 0x14: '^', 0x28: '{', 0x29: '}', 0x2F: '\\', 0x3C: '[', 0x3D: '~', 0x3E: ']', 0x40: '|',
            0x65: '€'}
STATS = ["REC UNREAD", "REC READ", "STO UNSENT", "STO SENT", "ALL"]
CMS_TEXT = {302: "operation not allowed", 304: "invalid PDU mode parameter", 305: "invalid text mode parameter",
            321: "invalid memory index"}
IDENTITY = {"CGMI": "STANDIN", "CGMM": "GSM-PTY", "CGMR": "1.0", "CGSN": "356938035643809", "CIMI": "510101234567890"}
SIZE = 30


class CmsError(Exception):
    pass


def gsm_encode(text):  # -> septets, or None when a character is not in the default alphabet
    out, ext = [], {v: k for k, v in GSM7_EXT.items()}
    for c in text:
        if c in ext:
            out += [0x1B, ext[c]]
        elif c in GSM7 and c != '\x1b':
            out.append(GSM7.index(c))
        else:
            return None
    return out


def gsm_decode(septets):
    out, esc = "", False
    for s in septets:
        if esc or s != 0x1B:
            out += GSM7_EXT.get(s, ' ') if esc else GSM7[s]
        esc = s == 0x1B and not esc
    return out


def pack7(septets):
    return sum(s << (7 * i) for i, s in enumerate(septets)).to_bytes((7 * len(septets) + 7) // 8, 'little')


def unpack7(octets, n):
    bits = int.from_bytes(octets, 'little')
    return [(bits >> (7 * i)) & 0x7F for i in range(n)]


def swap_bcd(digits):  # "12345" -> "2143F5"
    digits += 'F' * (len(digits) % 2)
    return ''.join(digits[i + 1] + digits[i] for i in range(0, len(digits), 2))


def address(number):  # -> (digit count, type of address, swapped BCD) of "+6281..." or "081..."
    digits = number[1:] if number.startswith('+') else number
    if not digits.isdigit():
        raise ValueError("not a number: " + number)
    return len(digits), 0x91 if number.startswith('+') else 0x81, swap_bcd(digits)


def smsc_hex(number):  # SMSC part of a PDU: length octet, type, digits ("00" when there is none)
    if not number:
        return "00"
    n, toa, bcd = address(number)
    return "%02X%02X%s" % (len(bcd) // 2 + 1, toa, bcd)


def tpdu_len(pdu):  # the <length> AT commands give: octets after the SMSC part
    return len(pdu) // 2 - int(pdu[:2], 16) - 1


def quarters(when):
    return int(when.utcoffset().total_seconds() // 900)


def ts_octets(when):  # 7 octets, each swapped BCD: YY MM DD hh mm ss TZ (quarter hours, bit 3 = minus)
    q = quarters(when)
    tz = swap_bcd("%02d" % abs(q))
    return swap_bcd(when.strftime("%y%m%d%H%M%S")) + tz[0] + "%X" % (int(tz[1], 16) | (8 if q < 0 else 0))


def ts_text(when):
    return when.strftime("%y/%m/%d,%H:%M:%S") + "%+03d" % quarters(when)


def now():
    return datetime.datetime.now().astimezone().replace(microsecond=0)


def decode_submit(pdu):  # SMS-SUBMIT -> (number, text, status report requested)
    b = bytes.fromhex(pdu)
    p = b[0] + 1
    fo, n, toa = b[p], b[p + 2], b[p + 3]
    if fo & 3 != 1:
        raise ValueError("not an SMS-SUBMIT")
    number = ('+' if toa & 0x70 == 0x10 else '') + swap_bcd(b[p + 4:p + 4 + (n + 1) // 2].hex().upper())[:n]
    p += 4 + (n + 1) // 2
    dcs = b[p + 1]
    p += 2 + {0: 0, 2: 1}.get((fo >> 3) & 3, 7)  # validity period: none, relative, enhanced/absolute
    udl, ud = b[p], b[p + 1:]
    alphabet = (dcs >> 2) & 3 if dcs < 0x80 else 2 if dcs & 0xF0 == 0xE0 else 1 if dcs & 0xF4 == 0xF4 else 0
    hdr = ud[0] + 1 if fo & 0x40 else 0  # user data header, skipped
    if alphabet == 0:
        text = gsm_decode(unpack7(ud, udl)[(hdr * 8 + 6) // 7:])
    else:
        text = ud[hdr:udl].decode('utf-16-be' if alphabet == 2 else 'latin-1', 'replace')
    return number, text, bool(fo & 0x20)


def deliver_pdu(smsc, number, text, scts):
    n, toa, bcd = address(number)
    septets = gsm_encode(text)
    if septets is not None and len(septets) <= 160:
        dcs, udl, ud = 0, len(septets), pack7(septets)
    elif len(text) <= 70:
        dcs, udl, ud = 8, 2 * len(text), text.encode('utf-16-be')
    else:
        raise ValueError("text too long for one message")
    return "%s04%02X%02X%s00%02X%s%02X%s" % (smsc_hex(smsc), n, toa, bcd, dcs, ts_octets(scts), udl, ud.hex().upper())


def report_pdu(smsc, mr, number, scts, dt, st):  # SMS-STATUS-REPORT: fo 06, MR, RA, SCTS, DT, ST
    n, toa, bcd = address(number)
    return "%s06%02X%02X%02X%s%s%s%02X" % (smsc_hex(smsc), mr, n, toa, bcd, ts_octets(scts), ts_octets(dt), st)


class Modem:
    def __init__(self, master, log, delay):
        self.master, self.log, self.delay = master, log, delay
        self.lock = threading.RLock()
        self.mem = {"SM": {}, "SR": {}}
        self.mr, self.status, self.csca = 0, 0, "+6281100000"  # SMSC address is kept on the SIM: ATZ leaves it
        self.line, self.prompt, self.held, self.skip_lf = "", None, [], False
        self.reset()

    def reset(self):
        self.echo, self.cmgf, self.cmee, self.creg, self.cscs = True, 0, 0, 0, "GSM"
        self.csmp, self.cnmi, self.cpms = [17, 167, 0, 0], [0, 0, 0, 0, 0], ["SM", "SM", "SM"]

    def write(self, s):  # what no TE reads is lost once the pty's buffer is full, as on a UART nobody listens to
        data = s.encode('latin-1', 'replace')
        with self.lock:
            while data and select.select([], [self.master], [], 1.0)[1]:
                data = data[os.write(self.master, data):]

    def urc(self, *lines):  # unsolicited result: held while a "> " prompt is open or CNMI mode is 0
        with self.lock:
            if self.prompt is not None or self.cnmi[0] == 0:
                self.held.append(lines)
            else:
                self.write("\r\n" + "\r\n".join(lines) + "\r\n")

    def finish(self, lines, error=None):  # final result; error is a +CMS ERROR code or "ERROR"
        out = "\r\n" + "\r\n".join(lines) + "\r\n" if lines else ""
        if error is None:
            out += "\r\nOK\r\n"
        elif self.cmee == 0 or error == "ERROR":
            out += "\r\nERROR\r\n"
        else:
            out += "\r\n+CMS ERROR: %s\r\n" % (CMS_TEXT[error] if self.cmee == 2 else error)
        self.write(out)
        if self.prompt is None and self.cnmi[0] > 0:
            held, self.held = self.held, []
            for lines in held:
                self.urc(*lines)

    def store(self, mem, rec):
        free = [i for i in range(1, SIZE + 1) if i not in self.mem[mem]]
        if not free:
            print("gsm_modem: memory %s full, message dropped" % mem, file=sys.stderr)
            return None
        self.mem[mem][free[0]] = rec
        return free[0]

    def show(self, text):  # text in the TE character set
        return text.encode('utf-16-be').hex().upper() if self.cscs == "UCS2" else text

    # ---- what the TE sends --------------------------------------------------------------------------------------
    def feed(self, data):
        with self.lock:
            for ch in data.decode('latin-1'):
                if self.prompt is not None:
                    self.body(ch)
                    continue
                if self.echo:
                    self.write(ch)
                if ch == '\r':
                    line, self.line = self.line.strip(), ""
                    if line.upper().startswith("AT"):
                        self.command(line[2:])
                elif ch != '\n':
                    self.line += ch

    def body(self, ch):  # after the "> " prompt: text or hex PDU until Ctrl-Z (send) or ESC (cancel)
        number, body = self.prompt
        if ch in '\x1a\x1b':
            self.prompt = None
            try:
                self.finish(self.sent(number, body) if ch == '\x1a' else [])
            except CmsError as e:
                self.finish([], e.args[0])
        elif ch == '\r' and number is not None:  # text mode: a new line of the text, and a new prompt
            self.prompt = (number, body + '\n')
            self.write("\r\n> ")
        elif ch != '\n' or not self.skip_lf:
            self.prompt = (number, body + ch)
            if self.echo:
                self.write(ch)
        self.skip_lf = False

    def command(self, cmd):
        try:
            lines = self.at(cmd)
        except CmsError as e:
            return self.finish([], e.args[0])
        except (ValueError, IndexError):
            lines = None
        if lines is None:
            self.finish([], "ERROR")
        elif self.prompt is None:
            self.finish(lines)

    def at(self, cmd):  # -> information lines, or None for ERROR
        u = cmd.upper()
        if u in ("", "E", "E0", "E1", "Z", "&F", "I"):
            self.echo = u == "E1" if u.startswith("E") else self.echo
            if u in ("Z", "&F"):
                self.reset()
            return [IDENTITY["CGMI"], IDENTITY["CGMM"], "Revision: " + IDENTITY["CGMR"]] if u == "I" else []
        m = re.match(r"\+([A-Z]+)(=\?|\?|=)?(.*)$", cmd, re.I | re.S)
        if not m:
            return None
        name, op, rest = m.group(1).upper(), m.group(2) or "", m.group(3)
        a = next(csv.reader([rest], skipinitialspace=True)) if op == "=" and rest else []
        if name in IDENTITY and op == "":
            return [IDENTITY[name]]
        if op == "" and name in ("CSQ", "CBC"):
            return ["+CSQ: 20,99" if name == "CSQ" else "+CBC: 0,100"]
        if op == "?" and name in ("CPIN", "COPS"):
            return ["+CPIN: READY" if name == "CPIN" else '+COPS: 0,2,"%s"' % IDENTITY["CIMI"][:5]]
        if name in ("CREG", "CMEE", "CMGF") and op in ("?", "="):
            if op == "?":
                return ["+%s: %d%s" % (name, getattr(self, name.lower()), ",1" if name == "CREG" else "")]
            if int(a[0]) not in range(2 if name == "CMGF" else 3):
                return None
            setattr(self, name.lower(), int(a[0]))
            return []
        if name == "CSCS" and op in ("?", "="):
            if op == "?":
                return ['+CSCS: "%s"' % self.cscs]
            if a[0].upper() not in ("GSM", "IRA", "UCS2"):
                return None
            self.cscs = a[0].upper()
            return []
        if name == "CSCA" and op in ("?", "="):
            if op == "?":
                return ['+CSCA: "%s",%d' % (self.csca, 145 if self.csca.startswith('+') else 129)]
            if a[0]:
                address(a[0])  # refuses what is not a number
            self.csca = a[0]
            return []
        if name in ("CSMP", "CNMI") and op in ("?", "="):
            values = getattr(self, name.lower())
            if op == "?":
                return ["+%s: %s" % (name, ",".join(map(str, values)))]
            values[:len(a)] = [int(v) if v != "" else values[i] for i, v in enumerate(a[:len(values)])]
            if name == "CNMI" and values[0] > 0 and values[4] == 1:
                self.held = []  # bfr=1 drops what was held; with bfr=0 finish() flushes it after the OK
            return []
        if name == "CPMS" and op in ("?", "="):
            if op == "?":
                return ["+CPMS: " + ",".join('"%s",%d,%d' % (x, len(self.mem[x]), SIZE) for x in self.cpms)]
            if not a or any(x.upper() not in self.mem for x in a[:3]):
                raise CmsError(302)
            self.cpms[:len(a[:3])] = [x.upper() for x in a[:3]]
            return ["+CPMS: " + ",".join("%d,%d" % (len(self.mem[x]), SIZE) for x in self.cpms)]
        if name == "CMGS" and op == "=":
            if self.cmgf == 1:
                address(a[0])
            elif not 7 <= int(a[0]) <= 164:
                raise CmsError(304)
            self.prompt = (a[0] if self.cmgf == 1 else None, "")
            self.pdu_len, self.skip_lf = int(a[0]) if self.cmgf == 0 else 0, True
            self.write("\r\n> ")
            return []
        box = self.mem[self.cpms[0]]
        if name == "CMGL" and op in ("", "="):
            want = (a[0] if a else "REC UNREAD" if self.cmgf else "0").upper()
            want = STATS.index(want) if self.cmgf else int(want)
            if want not in range(5):
                return None
            return sum((self.render(box[i], "+CMGL: %d," % i) for i in sorted(box) if want in (4, box[i]["stat"])), [])
        if name == "CMGR" and op == "=":
            if int(a[0]) not in box:
                raise CmsError(321)
            return self.render(box[int(a[0])], "+CMGR: ")
        if name == "CMGD" and op == "=":  # flag 0: <index>; 1: all read; 2: read+sent; 3: +unsent; 4: all
            flag = int(a[1]) if len(a) > 1 and a[1] else 0
            for i in [int(a[0])] if flag == 0 else list(box):
                if i in box and box[i]["stat"] in {1: (1,), 2: (1, 3), 3: (1, 2, 3)}.get(flag, range(4)):
                    del box[i]
            return []
        return None

    def render(self, rec, head):  # one stored message for CMGL/CMGR; reading it makes it REC READ
        stat, rec["stat"] = rec["stat"], 1 if rec["stat"] == 0 else rec["stat"]
        if self.cmgf == 0:
            return [head + "%d,,%d" % (stat, tpdu_len(rec["pdu"])), rec["pdu"]]
        if rec["kind"] == "SR":
            return [head + '"%s",%s' % (STATS[stat], self.sr_text(rec))]
        return [head + '"%s","%s",,"%s"' % (STATS[stat], rec["number"], ts_text(rec["scts"])), self.show(rec["text"])]

    def sr_text(self, rec):  # <fo>,<mr>,<ra>,<tora>,<scts>,<dt>,<st> of a status report in text mode
        return '6,%d,"%s",%d,"%s","%s",%d' % (rec["mr"], rec["number"], address(rec["number"])[1],
                                               ts_text(rec["scts"]), ts_text(rec["dt"]), rec["st"])

    # ---- the network side -------------------------------------------------------------------------------------
    def sent(self, number, body):  # the body after Ctrl-Z -> lines of the answer, or CmsError
        try:
            if number is None:
                pdu = re.sub(r"\s", "", body)
                if len(pdu) % 2 or tpdu_len(pdu) != self.pdu_len:
                    raise ValueError("PDU length")
                number, text, report = decode_submit(pdu)
            else:
                text = bytes.fromhex(body).decode('utf-16-be') if self.cscs == "UCS2" else body
                report = bool(self.csmp[0] & 0x20)
                if len(text) > (160 if gsm_encode(text) is not None else 70):
                    raise ValueError("text too long")
        except (ValueError, IndexError):
            raise CmsError(304 if number is None else 305)
        mr, self.mr, scts = self.mr, (self.mr + 1) % 256, now()
        if self.log:
            with open(self.log, "a", encoding="utf-8") as f:
                f.write("%s\t%s\t%s\n" % (scts.strftime("%Y-%m-%d %H:%M:%S"), number, text.replace("\n", "\\n")))
        if report:
            timer = threading.Timer(self.delay, self.report, (mr, number, scts, self.status))
            timer.daemon = True
            timer.start()
        return ["+CMGS: %d" % mr]

    def report(self, mr, number, scts, st):  # the SMSC's status report for message <mr>
        with self.lock:
            dt = now()
            rec = {"kind": "SR", "stat": 0, "mr": mr, "number": number, "scts": scts, "dt": dt, "st": st,
                   "pdu": report_pdu(self.csca, mr, number, scts, dt, st)}
            if self.cnmi[3] == 1:
                if self.cmgf == 0:
                    return self.urc("+CDS: %d" % tpdu_len(rec["pdu"]), rec["pdu"])
                return self.urc("+CDS: " + self.sr_text(rec))
            index = self.store("SR", rec)
            if index and self.cnmi[3] == 2:
                self.urc('+CDSI: "SR",%d' % index)

    def control(self, line):
        word, _, rest = line.strip().partition(" ")
        with self.lock:
            try:
                if word.upper() == "SMS":
                    number, _, text = rest.strip().partition(" ")
                    scts = now()
                    rec = {"kind": "SMS", "stat": 0, "number": number, "text": text, "scts": scts,
                           "pdu": deliver_pdu(self.csca, number, text, scts)}
                    if self.cnmi[1] == 2:
                        if self.cmgf == 0:
                            return self.urc("+CMT: ,%d" % tpdu_len(rec["pdu"]), rec["pdu"])
                        return self.urc('+CMT: "%s",,"%s"' % (number, ts_text(scts)), self.show(text))
                    index = self.store("SM", rec)
                    if index and self.cnmi[1] in (1, 3):
                        self.urc('+CMTI: "SM",%d' % index)
                elif word.upper() == "STATUS":
                    self.status = int(rest, 16)
                elif word:
                    print("gsm_modem: unknown control command: " + line.strip(), file=sys.stderr)
            except ValueError as e:
                print("gsm_modem: control command refused (%s): %s" % (e, line.strip()), file=sys.stderr)


def main():
    ap = argparse.ArgumentParser(description="GSM modem stand-in on a pseudo-terminal")
    ap.add_argument("--link", required=True)
    ap.add_argument("--control")
    ap.add_argument("--log")
    ap.add_argument("--report-delay", type=float, default=1.0)
    args = ap.parse_args()
    control = args.control or args.link + ".ctl"
    master, slave = pty.openpty()  # the slave stays open here, so the TE can open and close it many times
    tty.setraw(slave)
    os.set_blocking(master, False)
    for path in (args.link, control):
        if os.path.islink(path) or (path == control and os.path.exists(path)):
            os.unlink(path)
    os.symlink(os.ttyname(slave), args.link)
    os.mkfifo(control)
    ctl = os.open(control, os.O_RDWR | os.O_NONBLOCK)
    for sig in (signal.SIGTERM, signal.SIGINT):
        signal.signal(sig, lambda *_: sys.exit(0))
    modem, pending = Modem(master, args.log, args.report_delay), b""
    print("gsm_modem: %s -> %s, control %s" % (args.link, os.ttyname(slave), control), file=sys.stderr, flush=True)
    try:
        while True:
            ready = select.select([master, ctl], [], [])[0]
            if master in ready:
                modem.feed(os.read(master, 4096))
            if ctl in ready:
                pending += os.read(ctl, 4096)
                while b"\n" in pending:
                    line, pending = pending.split(b"\n", 1)
                    modem.control(line.decode("utf-8", "replace"))
    finally:
        for path in (args.link, control):
            if os.path.lexists(path):
                os.unlink(path)


if __name__ == "__main__":
    main()
