# Makes the small sample data source read by the NatQUAVENIA stand-in (see the layout at the top of NatQUAVENIA.c):
# a 512 m x 512 m synthetic town in UTM zone 31N with an ortho mosaic, a street overlay and four oblique images
# (north, east, south, west) taken by a frame camera at 450 m over ground at 50 m, their footprints and metadata
# computed from that camera; a terrain grid (flat at 50 m with an 8 m mound in the park), a few LiDAR points, one
# textured building model, a gazetteer of four places and a licence file (refused). Usage: python3 make_sample.py OUTDIR
import math, os, sys

X0, Y0, SIZE, GROUND, ALT, TILT, FOCAL, W, H = 430000.0, 4581000.0, 512, 50.0, 450.0, 45.0, 900.0, 512, 384
out = sys.argv[1] if len(sys.argv) > 1 else "sample"


def utm_to_ll(e, n, zone=31):
    f = 1 / 298.257223563
    m = f / (2 - f)
    a = 6378137.0 / (1 + m) * (1 + m * m / 4 + m ** 4 / 64)
    be = [m / 2 - 2 * m * m / 3 + 37 * m ** 3 / 96, m * m / 48 + m ** 3 / 15, 17 * m ** 3 / 480]
    de = [2 * m - 2 * m * m / 3 - 2 * m ** 3, 7 * m * m / 3 - 8 * m ** 3 / 5, 56 * m ** 3 / 15]
    xi, eta = n / (0.9996 * a), (e - 5e5) / (0.9996 * a)
    xp = xi - sum(be[j - 1] * math.sin(2 * j * xi) * math.cosh(2 * j * eta) for j in (1, 2, 3))
    ep = eta - sum(be[j - 1] * math.cos(2 * j * xi) * math.sinh(2 * j * eta) for j in (1, 2, 3))
    chi = math.asin(math.sin(xp) / math.cosh(ep))
    lat = chi + sum(de[j - 1] * math.sin(2 * j * chi) for j in (1, 2, 3))
    return math.degrees(lat), zone * 6 - 183 + math.degrees(math.atan2(math.sinh(ep), math.cos(xp)))


def town(x, y):
    """colour of the ground at metre (x, y) from the mosaic's lower-left corner"""
    if x % 64 < 8 or y % 64 < 8:
        return (90, 90, 90)
    bx, by = int(x // 64), int(y // 64)
    if (bx, by) == (3, 4):
        return (60, 150, 60)
    if 20 < x % 64 < 52 and 20 < y % 64 < 52:
        return (230, 230, 220)
    h = (bx * 73 + by * 151) % 256
    return (150 + h % 90, 110 + (h * 7) % 100, 90 + (h * 13) % 80)


def write(path, data, w, h, rgba=False):
    with open(path, "wb") as f:
        if rgba:
            f.write(b"P7\nWIDTH %d\nHEIGHT %d\nDEPTH 4\nMAXVAL 255\nTUPLTYPE RGB_ALPHA\nENDHDR\n" % (w, h))
        else:
            f.write(b"P6\n%d %d\n255\n" % (w, h))
        f.write(bytes(data))


def ini(path, items):
    with open(path, "w") as f:
        f.writelines("%s=%s\n" % kv for kv in items)


for d in ("ortho/town", "ortho_overlay/streets", "discrete/oblique"):
    os.makedirs(os.path.join(out, d), exist_ok=True)
clat, clon = utm_to_ll(X0 + SIZE / 2, Y0 + SIZE / 2)
ini(os.path.join(out, "source.ini"), [("name", "Sample town"), ("lat", "%.7f" % clat), ("lon", "%.7f" % clon), ("crs", "EPSG:32631")])
extent = "%.1f;%.1f;%.1f;%.1f" % (X0, Y0, X0 + SIZE, Y0 + SIZE)

mosaic = bytearray()
for row in range(SIZE):
    for col in range(SIZE):
        mosaic += bytes(town(col + 0.5, SIZE - row - 0.5))
write(os.path.join(out, "ortho/town/mosaic.ppm"), mosaic, SIZE, SIZE)
ini(os.path.join(out, "ortho/town/layer.ini"), [("extent", extent), ("orientation", "v"), ("date", "2024-05-01"), ("resolution", "1.0"), ("bands", "RGB")])

overlay = bytearray()
for row in range(256):
    for col in range(256):
        x, y = col * 2 + 1, SIZE - row * 2 - 1
        overlay += bytes((220, 30, 30, 255) if abs(x % 64 - 4) < 2 or abs(y % 64 - 4) < 2 else (0, 0, 0, 0))
write(os.path.join(out, "ortho_overlay/streets/mosaic.pam"), overlay, 256, 256, True)
ini(os.path.join(out, "ortho_overlay/streets/layer.ini"), [("extent", extent), ("orientation", "v"), ("date", "2024-05-01"), ("resolution", "2.0")])

bbox = [1e99, 1e99, -1e99, -1e99]
for shot, (orient, bearing) in enumerate((("n", 0.0), ("e", 90.0), ("s", 180.0), ("w", 270.0)), 1):
    b, t = math.radians(bearing), math.radians(TILT)
    dist = (ALT - GROUND) / math.tan(t)
    cx, cy = X0 + SIZE / 2 - dist * math.sin(b), Y0 + SIZE / 2 - dist * math.cos(b)
    fw = (math.sin(b) * math.cos(t), math.cos(b) * math.cos(t), -math.sin(t))
    right = (math.cos(b), -math.sin(b), 0.0)
    up = (right[1] * fw[2] - right[2] * fw[1], right[2] * fw[0] - right[0] * fw[2], right[0] * fw[1] - right[1] * fw[0])

    def ground(u, v):
        d = [fw[i] * FOCAL + right[i] * (u - W / 2) - up[i] * (v - H / 2) for i in range(3)]
        s = (GROUND - ALT) / d[2]
        return cx + s * d[0], cy + s * d[1]

    img = bytearray()
    for v in range(H):
        for u in range(W):
            x, y = ground(u + 0.5, v + 0.5)
            img += bytes(town(x - X0, y - Y0) if X0 <= x < X0 + SIZE and Y0 <= y < Y0 + SIZE else (40, 40, 40))
    ident = "%s%04d" % (orient.upper(), shot)
    write(os.path.join(out, "discrete/oblique", ident + ".ppm"), img, W, H)
    corners = [ground(0, 0), ground(W, 0), ground(W, H), ground(0, H)]
    for x, y in corners:
        bbox = [min(bbox[0], x), min(bbox[1], y), max(bbox[2], x), max(bbox[3], y)]
    mid = ground(W / 2, H / 2)
    clat, clon = utm_to_ll(*mid)
    camlat, camlon = utm_to_ll(cx, cy)
    m = (right, up, tuple(-c for c in fw))   # rows: world to camera axes
    key, bx = "", [X0, Y0, X0 + SIZE, Y0 + SIZE]
    for _ in range(8):
        mx, my = (bx[0] + bx[2]) / 2, (bx[1] + bx[3]) / 2
        key += str((mid[0] >= mx) + 2 * (mid[1] < my))
        bx[0 if mid[0] >= mx else 2], bx[3 if mid[1] < my else 1] = mx, my
    meta = [("ID", ident), ("LibCode", "SAMPLE"), ("LibCodeExtension", "ppm"), ("CenterLat", "%.8f" % clat), ("CenterLon", "%.8f" % clon),
            ("QTreeKey", key), ("GSD", "%.4f" % ((ALT - GROUND) / math.sin(t) / FOCAL)), ("Orientation", orient), ("Date", "2024-05-02"),
            ("ImageRows", H), ("ImageCols", W)]
    meta += [(n + a, "%.3f" % p[i]) for n, p in zip(("UL", "UR", "LR", "LL"), corners) for i, a in enumerate("xy")]
    meta += [("CameraLat", "%.8f" % camlat), ("CameraLon", "%.8f" % camlon), ("Bearing", bearing), ("Roll", 0.0), ("Declin", TILT),
             ("Alt", ALT), ("Elevation", GROUND), ("FPx", W * 0.01), ("FPy", H * 0.01), ("FocalLen", FOCAL * 0.01),
             ("K1", 0.0), ("K2", 0.0), ("K3", 0.0), ("PPx", 0.0), ("PPy", 0.0),
             ("Omega", "%.6f" % math.degrees(math.atan2(-m[2][1], m[2][2]))), ("Phi", "%.6f" % math.degrees(math.asin(m[2][0]))),
             ("Kappa", "%.6f" % math.degrees(math.atan2(-m[1][0], m[0][0])))]
    meta += [("Ext%d" % i, "%.9f" % m[i // 3][i % 3]) for i in range(9)]
    meta += [(k, 0) for k in ("PFLID", "PFLHCOV", "PFLVCOV", "PFLINTVL")] + [("RMS" + a, 0.0) for a in "xyzopk"]
    meta += [("FLAGS", 0), ("ImageNameOrg", "IMG_%s.tif" % ident), ("UtmZone", 31), ("UtmNorth", 1), ("FlightLine", shot),
             ("ShootId", shot), ("Camera", orient.upper())]
    ini(os.path.join(out, "discrete/oblique", ident + ".ini"), meta)
ini(os.path.join(out, "discrete/oblique/layer.ini"), [("extent", "%.1f;%.1f;%.1f;%.1f" % tuple(bbox)), ("orientation", "nesw"), ("date", "2024-05-02"), ("images", 4)])

for d in ("dtm/terrain", "lidar/scan", "model/buildings"):
    os.makedirs(os.path.join(out, d), exist_ok=True)


def ground_z(x, y):
    d = math.hypot(x - 224, y - 288)
    return GROUND + (4 * (1 + math.cos(math.pi * d / 40)) if d < 40 else 0)


with open(os.path.join(out, "dtm/terrain/dtm.asc"), "w") as f:
    f.write("ncols 32\nnrows 32\nxllcorner %.1f\nyllcorner %.1f\ncellsize 16\nNODATA_value -9999\n" % (X0, Y0))
    f.writelines(" ".join("%.2f" % ground_z(8 + 16 * i, SIZE - 8 - 16 * j) for i in range(32)) + "\n" for j in range(32))
ini(os.path.join(out, "dtm/terrain/layer.ini"), [("extent", extent), ("orientation", "v"), ("date", "2024-05-01"), ("resolution", "16.0")])

pts = [(32 + 128 * i, 32 + 128 * j, 6) for i in range(4) for j in range(4)] + [(224, 288, 5)] + [(4, 100, 2), (260, 100, 2), (100, 260, 2), (260, 260, 2)]
with open(os.path.join(out, "lidar/scan/points.txt"), "w") as f:
    f.write("x y z intensity currentReturn numReturnsOfGivenPulse classification R G B\n")
    for x, y, cls in pts:
        z = GROUND + (15 if (x, y) == (288, 288) else 8 + (x * 7 + y * 3) % 10) if cls == 6 else ground_z(x, y) + (6 if cls == 5 else 0)
        f.write("%.2f %.2f %.2f %d 1 1 %d %d %d %d\n" % ((X0 + x, Y0 + y, z, 40 + cls * 20, cls) + town(x, y)))
ini(os.path.join(out, "lidar/scan/layer.ini"), [("extent", extent), ("orientation", "v"), ("date", "2024-05-03"), ("points", len(pts))])

# one building of block (4, 4): 32 m x 32 m, 15 m high; textured facades, a plain roof
tex = bytearray()
for v in range(32):
    for u in range(64):
        tex += bytes((40, 60, 90) if u % 16 in range(4, 12) and v % 16 in range(4, 12) else (180, 90, 60))
write(os.path.join(out, "model/buildings/facade.ppm"), tex, 64, 32)
x0, y0, x1, y1, top = X0 + 276, Y0 + 276, X0 + 308, Y0 + 308, GROUND + 15
ring = [(x0, y0), (x1, y0), (x1, y1), (x0, y1)]
lines = ["building B44 %.1f %.1f %.1f" % ((x0 + x1) / 2, (y0 + y1) / 2, GROUND)]
for i in range(4):
    (ax, ay), (bx, by) = ring[i], ring[(i + 1) % 4]
    lines += ["v %.1f %.1f %.1f %g %g" % c for c in ((ax, ay, GROUND, 0, 0), (bx, by, GROUND, 1, 0), (bx, by, top, 1, 1), (ax, ay, top, 0, 1))]
lines += ["v %.1f %.1f %.1f 0 0" % (x, y, top) for x, y in ring]
lines += ["mesh facade.ppm", "shape F 255 255 255"] + ["t %d %d %d\nt %d %d %d" % (4 * i, 4 * i + 1, 4 * i + 2, 4 * i, 4 * i + 2, 4 * i + 3) for i in range(4)]
lines += ["mesh -", "shape R 230 230 220", "t 16 17 18\nt 16 18 19"]
with open(os.path.join(out, "model/buildings/model.txt"), "w") as f:
    f.write("\n".join(lines) + "\n")
ini(os.path.join(out, "model/buildings/layer.ini"), [("extent", extent), ("orientation", "v"), ("date", "2024-05-01"), ("buildings", 1)])

with open(os.path.join(out, "gazetteer.txt"), "w") as f:
    f.writelines("%s;%d;%.1f;%.1f\n" % (n, lv, X0 + x, Y0 + y) for n, lv, x, y in
                 (("Sample town", 0, 256, 256), ("Park quarter", 1, 224, 288), ("Park street", 2, 260, 288), ("Tower building", 3, 292, 292)))
ini(os.path.join(out, "sample.lic"), [("owner", "Sample user"), ("product", "imagery"), ("expires", "2030-12-31")])
