/*
 * Tests whether a point lies in a polygon by a bounding-box check followed by a winding-number
 * count over the closed vertex ring.
 */
using System.Collections.Generic;
using System.Linq;

public sealed class Polygon {
        public readonly Vector2[] Vertices;
        public readonly Bounds2 Bounds;

        public Polygon(IEnumerable<Vector2> vertices){
                // Repeats the first vertex at the end so each edge is a consecutive pair; the
                // input must not be empty, because First throws on an empty sequence.
                Vertices = vertices.Concat(new Vector2[] { vertices.First() }).ToArray();
                Bounds = Bounds2.WithSize(vertices.First(), new Vector2(0, 0)); 
                foreach(var v in vertices) {
                        Bounds = Bounds.UnionedWith(v);
                }
        }

        public bool ContainsPoint(Vector2 point){
                if(!Bounds.Contains(point)) {
                        return false;
                }
                return IsInside(point, Vertices);
        }

        private static int Orientation(Vector2 a, Vector2 b, Vector2 c){
                return System.Math.Sign((b.X - a.X) * (c.Y - a.Y) - (c.X - a.X) * (b.Y - a.Y));
        }

        /// <summary>
        /// Expects a closed ring whose last entry equals the first, as the constructor builds. An
        /// upward edge with the point strictly left adds 1, and a downward edge with it strictly
        /// right subtracts 1. The lower endpoint counts and the upper does not, so a vertex on the
        /// ray is counted once. For the square (0,0), (2,0), (2,2), (0,2) and the point (1,1), only
        /// the edge from (2,0) to (2,2) counts, giving 1, so the point is inside.
        /// </summary>
        public static bool IsInside(Vector2 point, Vector2[] polygon){
                int windingNumber = 0;
                for(int i = 0; i < polygon.Length - 1; i++) {
                        if(polygon[i].Y <= point.Y) {
                                if(polygon[i + 1].Y > point.Y && Orientation(polygon[i], polygon[i + 1], point) > 0) {
                                        windingNumber += 1;
                                }
                        } else {
                                if(polygon[i + 1].Y <= point.Y && Orientation(polygon[i], polygon[i + 1], point) < 0) {
                                        windingNumber -= 1;
                                }
                        }
                }
                // Points exactly on an edge get orientation 0 there and add nothing.
                return windingNumber != 0;
        }
}
