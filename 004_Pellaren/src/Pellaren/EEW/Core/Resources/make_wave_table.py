#!/usr/bin/env python3
"""Makes wave_table.bin (beside this script), read by WaveTimeCalculator, from the IASP91 Earth
model (Kennett & Engdahl 1991, its published Vp/Vs formulas below; spherical, no ellipticity).

Layout: 76 depth rows (depth = row * 10 km); each row is 97 little-endian float32 P values, then
97 float32 S values. Column n stands for the epicentral distance (n / 8)^2 degrees (0..144), and
the value is the first-arrival travel time in seconds from a source at that depth: direct P (S)
by exact ray integration through thin shells with v = a*r^b, diffracted along the core-mantle
boundary (Pdiff, Sdiff) past the mantle shadow; core phases (PKP, SKS) are ignored.
Column 0 is the time to the point straight above the source. Rows rise with distance.
"""
import bisect, math, struct, os

R, CMB = 6371.0, 3482.0
# (top radius, Vp(x), Vs(x)) per IASP91 mantle/crust layer, x = r / R; each layer ends at the next top.
LAYERS = [
    (6371, lambda x: 5.8, lambda x: 3.36),
    (6351, lambda x: 6.5, lambda x: 3.75),
    (6336, lambda x: 8.78541 - 0.74953 * x, lambda x: 6.706231 - 2.248585 * x),
    (6251, lambda x: 25.41389 - 17.69722 * x, lambda x: 5.75020 - 1.27420 * x),
    (6161, lambda x: 30.78765 - 23.25415 * x, lambda x: 15.24213 - 11.08552 * x),
    (5961, lambda x: 29.38896 - 21.40656 * x, lambda x: 17.70732 - 13.50652 * x),
    (5711, lambda x: 25.96984 - 16.93412 * x, lambda x: 20.76890 - 16.53147 * x),
    (5611, lambda x: 25.1486 - 41.1538 * x + 51.9932 * x**2 - 26.6083 * x**3,
           lambda x: 12.9303 - 21.2590 * x + 27.8988 * x**2 - 14.1080 * x**3),
    (3631, lambda x: 14.49470 - 1.47089 * x, lambda x: 8.16616 - 1.58206 * x),
]
DEPTHS = [10.0 * i for i in range(76)]
ANGLES = [(n / 8) ** 2 for n in range(97)]

def shells(wave):
    """(r_top, r_bottom, eta_top, eta_bottom, 1 - b) per shell, surface down to the CMB."""
    out = []
    for i, (top, vp, vs) in enumerate(LAYERS):
        bottom = LAYERS[i + 1][0] if i + 1 < len(LAYERS) else CMB
        v = vp if wave == 0 else vs
        cuts = sorted({float(top), float(bottom)} | {R - d for d in range(0, 3000, 5) if bottom < R - d < top}
                      | {R - d for d in DEPTHS if bottom < R - d < top}, reverse=True)
        for r2, r1 in zip(cuts, cuts[1:]):
            v2, v1 = v(r2 / R), v(r1 / R)
            out.append((r2, r1, r2 / v2, r1 / v1, 1 - math.log(v2 / v1) / math.log(r2 / r1)))
    return out

def leg(sh, p, r_from=R, r_to=CMB, marks=()):
    """Distance (rad) and time (s) of ray parameter p (s/rad) going down from r_from towards
    r_to, stopping where it turns; with marks (radii), also the running sums at each mark."""
    dist = time = 0.0
    at = {}
    for r2, r1, e2, e1, k in sh:
        if r1 >= r_from:
            continue
        if r2 <= r_to or p > e2:
            break
        lo = max(p, e1)
        dist += (math.acos(p / e2) - math.acos(min(1.0, p / lo))) / k
        time += (math.sqrt(e2 * e2 - p * p) - math.sqrt(lo * lo - p * p)) / k
        if r1 in marks:
            at[r1] = (dist, time)
        if p > e1:
            break
    return dist, time, at

def fan(sh):
    """Down-going rays from the surface: for each p, (p, total distance and time to the turning
    point or the CMB, running sums at each source depth)."""
    marks = {R - d for d in DEPTHS}
    ps = {sh[-1][3]} | {max(e2 for r2, r1, e2, e1, k in sh if r2 <= R - d) for d in DEPTHS}
    lo, hi = sh[-1][3], sh[0][2]
    ps |= {lo + (hi - lo) * i / 8000 for i in range(8001)}
    return [(p, *leg(sh, p, marks=marks)) for p in sorted(ps, reverse=True)]

def row(sh, rays, depth):
    rs = R - depth
    eta_up = min((e1 for r2, r1, e2, e1, k in sh if r1 >= rs), default=sh[0][2])
    eta_down = max(e2 for r2, r1, e2, e1, k in sh if r2 <= rs)
    eta_cmb = sh[-1][3]
    curve = []  # (distance in degrees, time) along the ray fan: up-going, then down-going
    for i in range(401):
        d, t, _ = leg(sh, eta_up * math.sin(math.pi / 2 * i / 400), R, rs)
        curve.append((math.degrees(d), t))
    for p, d, t, at in rays:
        if p <= eta_down:
            du, tu = at.get(rs, (0.0, 0.0))
            curve.append((math.degrees(2 * d - du), 2 * t - tu))
    d, t = curve[-1]  # grazing ray, then diffraction along the CMB at its slowness
    curve.append((180.0, t + eta_cmb * math.radians(180.0 - d)))
    best = [math.inf] * len(ANGLES)
    for (d1, t1), (d2, t2) in zip(curve, curve[1:]):
        lo, hi = min(d1, d2), max(d1, d2)
        for j in range(bisect.bisect_left(ANGLES, lo), bisect.bisect_right(ANGLES, hi)):
            a = ANGLES[j]
            t = t1 if hi == lo else t1 + (t2 - t1) * (a - d1) / (d2 - d1)
            best[j] = min(best[j], t)
    assert all(a < b for a, b in zip(best, best[1:])), depth
    return best

tables = []
for wave in (0, 1):
    sh = shells(wave)
    rays = fan(sh)
    tables.append([row(sh, rays, d) for d in DEPTHS])
with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "wave_table.bin"), "wb") as f:
    for i in range(len(DEPTHS)):
        f.write(struct.pack("<97f", *tables[0][i]) + struct.pack("<97f", *tables[1][i]))
