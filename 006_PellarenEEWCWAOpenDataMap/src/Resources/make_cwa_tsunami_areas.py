#!/usr/bin/env python3
"""Writes the GIS data of CWA's six coastal tsunami warning areas (cwa_tsunami_areas.geojson:
one line feature per area, named as the tsunami reports name it) and the land outline they are
masked with (cwa_tsunami_areas_outline.geojson: Taiwan, Penghu, Kinmen and Matsu as polygons).

A plain, coarse drawing: about thirty hand-picked coastal points of Taiwan (capes, ports, county
borders, in degrees, to about 0.05 degree) and a small ring each for the outlying islands. Each
area runs between the coastal points that bound it in CWA's area descriptions:
  北部沿海地區  New Taipei and Keelung coast
  東北沿海地區  Yilan, Toucheng to Su'ao
  東部沿海地區  Nanao (Yilan) to Changbin (Taitung)
  東南沿海地區  Chenggong (Taitung) to Manzhou (Pingtung)
  西南沿海地區  Tainan to Hengchun (Pingtung)
  海峽沿海地區  Taoyuan to Chiayi, with Penghu, Kinmen and Lienchiang (Matsu)
"""
import json
import os

# Taiwan's coast, clockwise from the northern tip.
COAST = {
    "fugui": (121.54, 25.30), "keelung": (121.74, 25.15), "sandiao": (122.00, 25.01),
    "shicheng": (121.95, 24.98), "toucheng": (121.87, 24.86), "zhuangwei": (121.83, 24.70),
    "suao": (121.87, 24.59), "nanao": (121.80, 24.46), "hualien": (121.63, 23.98),
    "fengbin": (121.52, 23.60), "changbin": (121.42, 23.20), "chenggong": (121.38, 23.10),
    "taitung": (121.15, 22.75), "dawu": (120.90, 22.34), "manzhou": (120.88, 22.10),
    "eluanbi": (120.85, 21.90), "maobitou": (120.73, 21.93), "checheng": (120.70, 22.05),
    "fangliao": (120.59, 22.36), "kaohsiung": (120.27, 22.62), "anping": (120.15, 23.00),
    "qigu": (120.08, 23.13), "bazhang": (120.12, 23.32), "budai": (120.15, 23.40),
    "mailiao": (120.20, 23.78), "lukang": (120.40, 24.07), "taichung": (120.50, 24.28),
    "tongxiao": (120.68, 24.49), "hsinchu": (120.92, 24.85), "guanyin": (121.10, 25.07),
    "linkou": (121.32, 25.12), "tamsui": (121.40, 25.18), "shimen": (121.50, 25.29),
}
ORDER = list(COAST)
ISLANDS = {
    "澎湖": [(119.52, 23.70), (119.55, 23.50), (119.68, 23.53), (119.70, 23.66), (119.52, 23.70)],
    "金門": [(118.27, 24.47), (118.30, 24.40), (118.45, 24.43), (118.43, 24.52), (118.27, 24.47)],
    "連江": [(119.91, 26.16), (119.92, 26.14), (119.97, 26.14), (119.97, 26.17), (119.91, 26.16)],
}


def run(first, last):
    i, j = ORDER.index(first), ORDER.index(last)
    names = ORDER[i:j + 1] if i <= j else ORDER[i:] + ORDER[:j + 1]
    return [list(COAST[n]) for n in names]


def feature(name, geometry):
    return {"type": "Feature", "properties": {"name": name}, "geometry": geometry}


def line(coords):
    return {"type": "LineString", "coordinates": coords}


areas = [
    feature("北部沿海地區", line(run("linkou", "shicheng"))),
    feature("東北沿海地區", line(run("shicheng", "suao"))),
    feature("東部沿海地區", line(run("suao", "changbin"))),
    feature("東南沿海地區", line(run("changbin", "manzhou"))),
    feature("西南沿海地區", line(run("manzhou", "bazhang"))),
    feature("海峽沿海地區", {"type": "MultiLineString", "coordinates":
        [run("bazhang", "linkou")] + [[list(p) for p in ring] for ring in ISLANDS.values()]}),
]
# Outer rings counter-clockwise, as GeoJSON asks.
taiwan = [list(COAST[n]) for n in reversed(ORDER)]
taiwan.append(taiwan[0])
outline = [feature("臺灣", {"type": "Polygon", "coordinates": [taiwan]})] + [
    feature(name, {"type": "Polygon", "coordinates": [[list(p) for p in ring]]}) for name, ring in ISLANDS.items()
]

here = os.path.dirname(os.path.abspath(__file__))
for file, features in (("cwa_tsunami_areas.geojson", areas), ("cwa_tsunami_areas_outline.geojson", outline)):
    with open(os.path.join(here, file), "w", encoding="utf-8") as f:
        json.dump({"type": "FeatureCollection", "features": features}, f, ensure_ascii=False, separators=(",", ":"))
        f.write("\n")
