# Writes check_mark.png (16x16, a green tick on a transparent ground): the check-mark picture of the
# backup dialogs, absent from the repo, in its plainest form. Run: python3 check_mark.py
import struct, zlib
W = H = 16
tick = set()
for x in range(3, 7):  tick.add((x, x + 5))
for x in range(6, 14): tick.add((x, 17 - x))
rows = b''
for y in range(H):
    row = b'\x00'
    for x in range(W):
        on = (x, y) in tick or (x, y - 1) in tick
        row += bytes([0, 150, 0, 255]) if on else bytes([0, 0, 0, 0])
    rows += row
def chunk(t, d):
    return struct.pack('>I', len(d)) + t + d + struct.pack('>I', zlib.crc32(t + d) & 0xffffffff)
png = b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', W, H, 8, 6, 0, 0, 0)) \
    + chunk(b'IDAT', zlib.compress(rows)) + chunk(b'IEND', b'')
open('check_mark.png', 'wb').write(png)
