#!/usr/bin/env python3
# Stand-in for the C4D detector device, for running here: answers the host's serial text
# protocol (003 C4DSerialLib) on stdin/stdout; start.sh puts it behind a pseudo-terminal.
import math, random, sys, time

MODEL, VERSION, CH, FS = "ER825", 20, (1, 2), 5.0
ch = {c: dict(excite="50", offset="0.000", range="5.0", filter="1", headgain="off") for c in CH}
dev = dict(frequency="300", fsoutput="1", reference="off")
OK = dict(range={"5.0", "0.5", "0.05", "10.0", "1.0", "0.10"}, filter={"1", "10", "off"}, headgain={"on", "off"})
t0 = time.time()


def signal(c):  # detector input in V: baseline, slow drift and noise, scaled by the excitation
    s, t = ch[c], time.time() - t0
    noise = {"off": 3e-3, "1": 1e-3, "10": 3e-4}[s["filter"]]
    return (0.6 + 0.2 * c + 0.02 * math.sin(t / 30 + c) + 1e-4 * t + random.gauss(0, noise)) * float(s["excite"]) / 50


def reading(c):  # what the detector reports: input minus the offset (% of 5 V), clipped to the range
    r = float(ch[c]["range"])
    return max(-r, min(r, signal(c) - float(ch[c]["offset"]) * FS / 100))


def row(label, f):  # "<label> <value for channel 1> <value for channel 2>"
    return label + " " + " ".join(f(c) for c in CH)


def setval(name, v, c=None):
    if c is not None:
        s = ch[c]
        if name == "offset":
            v = "%.3f" % max(-100, min(100, signal(c) / FS * 100 if v == "auto" else float(v)))
        elif name == "excite":
            v = "%d" % round(max(0, min(100, float(v))))
        elif v.lower() not in OK[name]:
            raise ValueError
        s[name] = v.lower()
    elif name == "reference":
        dev[name] = "off" if v.lower() in ("off", "-1") else "%d" % int(v)
    else:
        dev[name] = "%g" % float(v)


def answer(line):
    t = line.split()
    if not t or t[0] == "prompt":
        return []
    if t == ["version"]:
        return ["version %s %d" % (MODEL, VERSION)]
    if t == ["r"]:
        return [" ".join("%.6f" % reading(c) for c in CH)]
    if t[0] == "_hidump" and len(t) == 2 and int(t[1]) in CH:
        b = ("Normal head " + t[1]).encode().ljust(144, b"\xff")
        return ["hidump " + t[1]] + ["%02X: " % i + " ".join("%02X" % x for x in b[i:i + 8]) for i in range(0, 144, 8)]
    if t == ["get", "info"]:
        return ["Info %s %d" % (MODEL, VERSION), "Frequency " + dev["frequency"], row("Overload", lambda c: "no"),
                row("Channel", str)] + [row(k.capitalize(), lambda c: ch[c][k]) for k in ("headgain", "range", "filter", "offset", "excite")] + [
                row("Reading", lambda c: "%.6f" % reading(c)), row("Status", lambda c: "ok")]
    if t == ["get", "hinfo"]:
        return ["Hinfo %s %d" % (MODEL, VERSION), row("Channel", str), row("Type", lambda c: "Normal"), row("Sysgain", lambda c: "no"),
                row("Headgain", lambda c: "yes")]
    if t[0] in ("get", "set"):
        c = None
        if len(t) > 2 and t[1] == "channel":
            c = int(t[2])
            del t[1:3]
        name, want = t[1], len(t) == (3 if t[0] == "set" else 2)
        if name in dev and c is None and want:
            if t[0] == "set":
                setval(name, t[2])
            return ["%s %s %s" % (t[0], name, dev[name])]
        c = c or 1
        if name in ch.get(c, {}) and want:
            if t[0] == "set":
                setval(name, t[2], c)
            return ["%s channel %d %s %s" % (t[0], c, name, ch[c][name])]
    raise ValueError


for raw in sys.stdin.buffer:
    line = raw.decode("latin-1").replace("\x1b", "").strip()
    try:
        out = answer(line)
    except (ValueError, IndexError, KeyError):
        out = ["error " + line]
    if out:
        sys.stdout.buffer.write("".join(s + "\r\n" for s in out).encode())
        sys.stdout.buffer.flush()
