#!/usr/bin/env python3
"""Stand-in for the measuring system's controller and its heads (a device, not rebuilt here).

Opens a pseudo-terminal pair in raw mode, links the given name (e.g. COM1, in the working
directory) to its far end and answers the controller's serial protocol from a data file until it
is stopped:  python3 controller.py COM1 samples.json [--bad-checksum]
--bad-checksum sends each checked answer with a wrong checksum.
"""
import json
import os
import signal
import sys
import tty

PROMPT = "\r\n>"
INVALID = "INVALID COMMAND" + PROMPT


def number(v):
    return str(int(v)) if float(v).is_integer() else repr(float(v))


def checked(data, bad_checksum):
    """A checked answer: data, delimiter, 7-digit checksum (sum of character codes), CR LF, prompt."""
    return "%s,%07d%s" % (data, sum(map(ord, data)) + (1 if bad_checksum else 0), PROMPT)


def sample_list(store):
    """GAPB: two CR-separated lines per sample, the fields at the positions the program reads."""
    lines = []
    for s in store["samples"]:
        heads = [h["serial"] for h in s["heads"]]
        lines.append(",".join([
            str(s["cal"]), "0", str(s["routine"]), str(s["id"]), s["name"], s["start"], s["stop"],
            str(s["state"]), "0", "0", str(s["range"]), str(s["count"]), str(s["duration"]),
            number(s["bottle"]), number(s["fill"]), number(s["dilution"]), str(s["autotemp"]),
            str(s["glp"]), str(len(heads))]))
        head_line = ["0"] + heads
        if s["routine"] == 2:
            head_line += [number(s["dilution"]), str(s["temperature"]), str(s["height"]),
                          str(s["pressure"])]
        lines.append(",".join(head_line))
    return "\r".join(lines)


def find_sample(store, name):
    return next((s for s in store["samples"] if s["name"] == name), None)


def answer(command, store, bad_checksum):
    parts = command.split(",")
    if command == "":
        return "LOGON" + PROMPT
    if command == "MAID":
        return "ADAPTER " + store["adapter"] + PROMPT
    if command == "CLOC":
        return "LOGOFF" + PROMPT
    if command == "GAPB":
        return checked(sample_list(store), bad_checksum)
    if parts[0] == "GMSK" and len(parts) == 3:
        sample = find_sample(store, parts[1])
        head = sample and next((h for h in sample["heads"] if h["serial"] == parts[2]), None)
        if head is None:
            return INVALID
        fields = [head["serial"], sample["name"], "0", "0", "0", "0", str(len(head["values"]))]
        return checked(",".join(fields + [number(v) for v in head["values"]]), bad_checksum)
    if parts[0] == "GSNS" and len(parts) == 2:
        sample = find_sample(store, parts[1])
        if sample is None:
            return INVALID
        snaps = sample.get("snapshots", [])
        fields = [str(len(snaps))] + [number(x) for snap in snaps for x in snap]
        return checked(",".join(fields), bad_checksum)
    return INVALID


def main():
    link, data_file = sys.argv[1], sys.argv[2]
    bad_checksum = "--bad-checksum" in sys.argv[3:]
    with open(data_file) as f:
        store = json.load(f)

    master, slave = os.openpty()
    tty.setraw(master)
    tty.setraw(slave)
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)

    def stop(*_):
        if os.path.islink(link):
            os.remove(link)
        sys.exit(0)

    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    print("controller on %s (%s)" % (link, os.ttyname(slave)), flush=True)

    pending = b""
    while True:
        pending += os.read(master, 1024)
        while b"\r\n" in pending:
            line, pending = pending.split(b"\r\n", 1)
            os.write(master, answer(line.decode("latin-1"), store, bad_checksum).encode("latin-1"))


if __name__ == "__main__":
    main()
