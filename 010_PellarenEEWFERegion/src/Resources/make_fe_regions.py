#!/usr/bin/env python3
"""Makes fe_regions.bin and macroregions.txt (beside this script) and the English messages
001_Pellaren/Assets/messages/Pellaren.EEW.FERegion.json, from the Flinn-Engdahl 1995
regionalisation files (public-domain USGS data, as shipped e.g. in ObsPy's
obspy/geodetics/data/): names.asc, quadsidx.asc, nesect.asc, nwsect.asc, sesect.asc, swsect.asc.

  python3 make_fe_regions.py DIR_WITH_THE_ASC_FILES

fe_regions.bin: 360x180 little-endian UInt16 region numbers, longitude-major (lon cell
-180..179, then lat cell -90..89 inside it); each 1-degree cell is sampled at its centre, which
gives the F-E region of the whole cell, since F-E boundaries lie on whole degrees.
macroregions.txt: "region<TAB>M<k>", k = the F-E seismic region (1..50) holding the region.
"""
import json, os, re, struct, sys

# First geographic region of seismic regions 1..50 (regions 1..729), plus the 1995 additions.
SR_START = [1, 18, 30, 47, 53, 72, 84, 102, 143, 147, 158, 169, 180, 183, 190, 196, 209, 211,
            217, 231, 242, 248, 261, 273, 294, 302, 320, 326, 335, 357, 376, 402, 415, 438, 528,
            532, 550, 588, 611, 633, 656, 667, 683, 693, 700, 703, 709, 713, 721, 727, 730]
SR_EXTRA = {730: 5, 731: 7, 732: 10, 733: 25, 734: 25, 735: 25, 736: 25, 737: 25, 738: 32,
            739: 32, 740: 33, 741: 33, 742: 33, 756: 43, 757: 44, **{g: 37 for g in range(743, 756)}}
SR_NAMES = ["ALASKA - ALEUTIAN ARC", "E. ALASKA TO VANCOUVER ISLAND", "CALIFORNIA - NEVADA REGION",
    "BAJA CALIF. AND GULF OF CALIF.", "MEXICO - GUATEMALA AREA", "CENTRAL AMERICA", "CARIBBEAN LOOP",
    "ANDEAN SOUTH AMERICA", "EXTREME SOUTH AMERICA", "SOUTHERN ANTILLES", "NEW ZEALAND REGION",
    "KERMADEC - TONGA - SAMOA AREA", "FIJI ISLANDS AREA", "NEW HEBRIDES ISLANDS",
    "BISMARCK AND SOLOMON ISLANDS", "NEW GUINEA", "CAROLINE ISLANDS TO GUAM", "GUAM TO JAPAN",
    "JAPAN - KURILES - KAMCHATKA", "S.W. JAPAN AND RYUKYU ISLANDS", "TAIWAN", "PHILIPPINES",
    "BORNEO - CELEBES", "SUNDA ARC", "BURMA AND SOUTHEAST ASIA", "INDIA - TIBET - SZECHWAN - YUNAN",
    "SOUTHERN SINKIANG TO KANSU", "ALMA-ATA TO LAKE BAIKAL", "WESTERN ASIA",
    "MIDDLE EAST - CRIMEA - BALKANS", "WESTERN MEDITERRANEAN AREA", "ATLANTIC OCEAN", "INDIAN OCEAN",
    "EASTERN NORTH AMERICA", "EASTERN SOUTH AMERICA", "NORTHWESTERN EUROPE", "AFRICA", "AUSTRALIA",
    "PACIFIC BASIN", "ARCTIC ZONE", "EASTERN ASIA", "NE. ASIA, N. ALASKA TO GREENLAND",
    "S.E. AND ANTARCTIC PACIFIC", "GALAPAGOS AREA", "MACQUARIE LOOP", "ANDAMAN ISLANDS TO SUMATRA",
    "BALUCHISTAN", "HINDU KUSH AND PAMIR", "NORTHERN ASIA", "ANTARCTICA"]
TYPOS = {"PACFIC": "PACIFIC", "EASY COAST": "EAST COAST", "JUNGTION": "JUNCTION"}
KEEP = {"USA", "NW", "SW", "NE", "SE", "NE.", "PNG.", "N.Z.", "P.N.G.", "S.E.", "S.W.", "N.E."}
SMALL = {"OF", "AND", "TO", "DA", "DEL", "THE"}

def readable(name):
    for bad, good in TYPOS.items():
        name = name.replace(bad, good)
    out = []
    for i, word in enumerate(name.split()):
        core = word.rstrip(",")
        if i > 0 and core in SMALL:
            w = core.lower()
        else:  # each hyphen part: abbreviations kept, else "D'ENTRECASTEAUX" -> "D'Entrecasteaux"
            w = "-".join(p if p in KEEP or re.fullmatch(r"[A-Z]\.?", p) else
                         re.sub(r"^([A-Z]')?(\w)(.*)$", lambda m: (m[1] or "") + m[2] + m[3].lower(), p)
                         for p in core.split("-"))
        out.append(w + word[len(core):])
    return " ".join(out)

def seismic_region(g):
    return SR_EXTRA.get(g) or max(k + 1 for k in range(50) if SR_START[k] <= g)

src, here = sys.argv[1], os.path.dirname(os.path.abspath(__file__))
counts = [int(x) for x in open(os.path.join(src, "quadsidx.asc")).read().split()]
tiers = []  # 4 quadrants (ne, nw, se, sw) x 91 latitude tiers of (first |lon|, region) pairs
for q, quad in enumerate(["ne", "nw", "se", "sw"]):
    v = [int(x) for x in open(os.path.join(src, quad + "sect.asc")).read().split()]
    pairs = list(zip(v[0::2], v[1::2]))
    for n in counts[q * 91:(q + 1) * 91]:
        tiers.append(pairs[:n]); pairs = pairs[n:]
    assert not pairs

def region(lat, lon):
    q = (0 if lon >= 0 else 1) + (0 if lat >= 0 else 2)
    tier, alon = tiers[q * 91 + int(abs(lat))], int(abs(lon))
    return [r for first, r in tier if first <= alon][-1]

grid = [region(lat + 0.5, lon + 0.5) for lon in range(-180, 180) for lat in range(-90, 90)]
open(os.path.join(here, "fe_regions.bin"), "wb").write(struct.pack("<%dH" % len(grid), *grid))
names = open(os.path.join(src, "names.asc")).read().splitlines()[:757]
open(os.path.join(here, "macroregions.txt"), "w", newline="\n").write(
    "".join(f"{g}\tM{seismic_region(g)}\n" for g in range(1, 758)))
messages = {str(g): readable(n) for g, n in enumerate(names, 1)}
messages.update({f"M{k}": readable(n) for k, n in enumerate(SR_NAMES, 1)})
messages["MacroregionFormat"] = "{0}: {1}"
with open(os.path.join(here, "../../../001_Pellaren/Assets/messages/Pellaren.EEW.FERegion.json"), "w", encoding="utf-8", newline="\n") as f:
    json.dump(messages, f, ensure_ascii=False, indent="\t"); f.write("\n")
