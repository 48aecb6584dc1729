// The runtime atlas's rectangle packer (from AtlasManager's calls), by the MaxRects method: freeRectangles holds the
// free space as maximal rectangles that may overlap (AtlasManager gives a freed sprite's rect back by adding it).
// Insert places a rectangle by the named heuristic and returns it, or a zero-size rect when it does not fit.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RuntimeAtlas
{
    public class AtlasPacker
    {
        /// <summary>RectBestAreaFit: the free rectangle that leaves the least area, ties by the shorter side left.</summary>
        public enum FreeRectChoiceHeuristic { RectBestAreaFit }

        public List<Rect> freeRectangles = new List<Rect>();

        /// <summary>rotations: whether a rectangle may be turned to fit; its callers never allow it, nor does this packer.</summary>
        public AtlasPacker(int width, int height, bool rotations) { freeRectangles.Add(new Rect(0, 0, width, height)); }

        public Rect Insert(int width, int height, FreeRectChoiceHeuristic method)
        {
            Rect best = new Rect();
            float bestArea = float.MaxValue, bestSide = float.MaxValue;
            foreach (Rect f in freeRectangles)
            {
                if (f.width < width || f.height < height) continue;
                float area = f.width * f.height - width * height, side = Mathf.Min(f.width - width, f.height - height);
                if (area < bestArea || (area == bestArea && side < bestSide)) { best = new Rect(f.x, f.y, width, height); bestArea = area; bestSide = side; }
            }
            if (best.width == 0 || best.height == 0) return new Rect();
            // Each free rectangle the new one overlaps gives way to its parts left, right, below and above it.
            List<Rect> next = new List<Rect>();
            foreach (Rect f in freeRectangles)
            {
                if (best.x >= f.xMax || best.xMax <= f.x || best.y >= f.yMax || best.yMax <= f.y) { next.Add(f); continue; }
                if (best.x > f.x) next.Add(new Rect(f.x, f.y, best.x - f.x, f.height));
                if (best.xMax < f.xMax) next.Add(new Rect(best.xMax, f.y, f.xMax - best.xMax, f.height));
                if (best.y > f.y) next.Add(new Rect(f.x, f.y, f.width, best.y - f.y));
                if (best.yMax < f.yMax) next.Add(new Rect(f.x, best.yMax, f.width, f.yMax - best.yMax));
            }
            // A rectangle inside another is no maximal one (of two equal ones the first stays).
            freeRectangles = next.Where((r, i) => !next.Where((o, j) => j != i && Inside(r, o) && (!Inside(o, r) || j < i)).Any()).ToList();
            return best;
        }

        static bool Inside(Rect a, Rect b) { return a.x >= b.x && a.y >= b.y && a.xMax <= b.xMax && a.yMax <= b.yMax; }
    }
}
