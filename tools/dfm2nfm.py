#!/usr/bin/env python3
"""Writes a form's binary stream (.nfm, "TPF0") from its Delphi text form (.dfm).

Usage: python3 tools/dfm2nfm.py src/TFormMain.dfm src/TFormMain.nfm
The binary form is what Classes' TReader reads: the signature "TPF0", then for each object its class
name and name (length-prefixed), its properties (name, then a typed value), a zero byte, its
children, and a zero byte. Values: integers as vaInt8/16/32, 'strings' as vaString, True/False,
and any other word as vaIdent (enum values, event handler names, component references).
"""
import struct, sys

def sstr(s):
    b = s.encode('latin-1')
    return bytes([len(b)]) + b

def value(v):
    if v in ('True', 'False'):
        return bytes([9 if v == 'True' else 8])
    if v.startswith("'"):
        b = v[1:-1].encode('latin-1')
        return bytes([6, len(b)]) + b
    try:
        n = int(v)
    except ValueError:
        return bytes([7]) + sstr(v)
    if -128 <= n <= 127:
        return bytes([2]) + struct.pack('<b', n)
    if -32768 <= n <= 32767:
        return bytes([3]) + struct.pack('<h', n)
    return bytes([4]) + struct.pack('<i', n)

out = bytearray(b'TPF0')
open_props = []  # for each open object: its property list has not ended yet
for line in open(sys.argv[1], encoding='latin-1'):
    t = line.strip()
    if not t:
        continue
    if t.startswith('object '):
        if open_props and open_props[-1]:
            out += b'\0'                   # the parent's properties end before its first child
            open_props[-1] = False
        name, cls = [x.strip() for x in t[7:].split(':')]
        out += sstr(cls) + sstr(name)
        open_props.append(True)
    elif t == 'end':
        if open_props.pop():
            out += b'\0'                   # end of properties
        out += b'\0'                       # end of children
    else:
        k, v = [x.strip() for x in t.split('=', 1)]
        out += sstr(k) + value(v)
open(sys.argv[2], 'wb').write(out)
