using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Triangulation.Mathematics
{
    /// <summary>
    /// Fortune's sweep line algorithm: the Voronoi diagram of a set of sites and, from its
    /// vertices, the Delaunay triangles. The sweep line moves towards +Y; events are ordered by
    /// VEvent.CompareTo (Y, then X).
    /// </summary>
    public static class Fortune
    {
        /// <summary>
        /// Marks an edge end that is not known (yet): the edge runs to infinity there.
        /// </summary>
        public static readonly Vector VVUnkown = new Vector(double.NaN, double.NaN);

        /// <summary>
        /// X of the break point between the arc of site 1 (left) and the arc of site 2 (right)
        /// when the sweep line is at ys.
        /// </summary>
        public static double ParabolicCut(double x1, double y1, double x2, double y2, double ys)
        {
            if (Math.Abs(y1 - ys) < 1e-10 && Math.Abs(y2 - ys) < 1e-10)
            {
                return (x1 + x2) / 2;
            }
            if (Math.Abs(y1 - ys) < 1e-10)
            {
                return x1;
            }
            if (Math.Abs(y2 - ys) < 1e-10)
            {
                return x2;
            }
            // Both parabolas equal: d2*((x-x1)^2+y1^2-ys^2) - d1*((x-x2)^2+y2^2-ys^2) = 0; the
            // root where the left arc hands over to the right one is (-b - sqrt(D)) / 2a.
            double d1 = y1 - ys;
            double d2 = y2 - ys;
            double a = d2 - d1;
            double b = -2 * (d2 * x1 - d1 * x2);
            double c = d2 * (x1 * x1 + y1 * y1 - ys * ys) - d1 * (x2 * x2 + y2 * y2 - ys * ys);
            if (Math.Abs(a) < 1e-10)
            {
                return -c / b;
            }
            return (-b - Math.Sqrt(Math.Max(0, b * b - 4 * a * c))) / (2 * a);
        }

        public static VoronoiGraph ComputeVoronoiGraph(IEnumerable datapoints)
        {
            List<VEvent> queue = new List<VEvent>();
            Hashtable circles = new Hashtable();
            VoronoiGraph graph = new VoronoiGraph();
            VNode root = null;
            foreach (Vector v in datapoints)
            {
                Push(queue, new VDataEvent(v));
            }
            while (queue.Count > 0)
            {
                VEvent e = Pop(queue);
                VDataNode[] check;
                if (e is VDataEvent)
                {
                    root = ProcessDataEvent((VDataEvent)e, root, graph, out check);
                }
                else
                {
                    VCircleEvent ce = (VCircleEvent)e;
                    if (!ce.Valid)
                    {
                        continue;
                    }
                    circles.Remove(ce.NodeN);
                    root = ProcessCircleEvent(ce, root, graph, out check);
                }
                foreach (VDataNode n in check)
                {
                    VCircleEvent old = (VCircleEvent)circles[n];
                    if (old != null)
                    {
                        old.Valid = false;
                        circles.Remove(n);
                    }
                    VCircleEvent ce = CircleCheck(n, e.Y);
                    if (ce != null)
                    {
                        Push(queue, ce);
                        circles[n] = ce;
                    }
                }
            }
            return graph;
        }

        private static VNode ProcessDataEvent(VDataEvent e, VNode root, VoronoiGraph graph, out VDataNode[] check)
        {
            VDataNode site = new VDataNode(e.DataPoint);
            if (root == null)
            {
                check = new VDataNode[0];
                return site;
            }
            VDataNode above = VNode.FindDataNode(root, e.Y, e.X);
            VoronoiEdge edge = new VoronoiEdge();
            graph.Edges.Add(edge);
            if (Math.Abs(above.DataPoint[1] - e.Y) < 1e-10)
            {
                // The first sites on one horizontal line: their arcs stand side by side.
                bool siteLeft = e.X < above.DataPoint[0];
                VDataNode left = siteLeft ? site : above;
                VDataNode right = siteLeft ? above : site;
                edge.LeftData = left.DataPoint;
                edge.RightData = right.DataPoint;
                VEdgeNode between = new VEdgeNode(edge, false);
                root = VNode.Replace(root, above, between);
                between.Left = left;
                between.Right = right;
                check = new VDataNode[] { left, right };
                return root;
            }
            // The arc above is split in two around the new arc; both break points trace one edge.
            edge.LeftData = above.DataPoint;
            edge.RightData = e.DataPoint;
            VDataNode aboveRight = new VDataNode(above.DataPoint);
            VEdgeNode leftCut = new VEdgeNode(edge, false);
            VEdgeNode rightCut = new VEdgeNode(edge, true);
            root = VNode.Replace(root, above, leftCut);
            leftCut.Left = above;
            leftCut.Right = rightCut;
            rightCut.Left = site;
            rightCut.Right = aboveRight;
            check = new VDataNode[] { above, aboveRight };
            return root;
        }

        private static VNode ProcessCircleEvent(VCircleEvent e, VNode root, VoronoiGraph graph, out VDataNode[] check)
        {
            // The neighbours as they stand now: a split of a neighbour arc since the check keeps
            // the sites but puts another node next to this arc.
            VDataNode l = VNode.LeftDataNode(e.NodeN);
            VDataNode r = VNode.RightDataNode(e.NodeN);
            VEdgeNode leftCut = VNode.EdgeToLeft(e.NodeN);
            VEdgeNode rightCut = VNode.EdgeToRight(e.NodeN);
            graph.Vertices.Add(e.Center);
            leftCut.Edge.AddVertex(e.Center);
            rightCut.Edge.AddVertex(e.Center);
            Triangle t = new Triangle();
            t.Point1 = ToPointF(l.DataPoint);
            t.Point2 = ToPointF(e.NodeN.DataPoint);
            t.Point3 = ToPointF(r.DataPoint);
            graph.Triangles.Add(t);

            // The arc vanishes: its parent break point gives way to the other child, and the
            // other break point now parts the two neighbours along a new edge.
            VoronoiEdge edge = new VoronoiEdge();
            edge.LeftData = l.DataPoint;
            edge.RightData = r.DataPoint;
            edge.AddVertex(e.Center);
            graph.Edges.Add(edge);
            VNode parent = e.NodeN.Parent;
            VNode sibling = parent.Left == e.NodeN ? parent.Right : parent.Left;
            VEdgeNode upper = parent == leftCut ? rightCut : leftCut;
            root = VNode.Replace(root, parent, sibling);
            upper.Edge = edge;
            upper.Flipped = false;
            check = new VDataNode[] { l, r };
            return root;
        }

        /// <summary>
        /// The circle event of the arc n, if its two break points run towards each other.
        /// </summary>
        private static VCircleEvent CircleCheck(VDataNode n, double ys)
        {
            VDataNode l = VNode.LeftDataNode(n);
            VDataNode r = VNode.RightDataNode(n);
            if (l == null || r == null || l.DataPoint == r.DataPoint)
            {
                return null;
            }
            double ax = l.DataPoint[0], ay = l.DataPoint[1];
            double bx = n.DataPoint[0], by = n.DataPoint[1];
            double cx = r.DataPoint[0], cy = r.DataPoint[1];
            if ((bx - ax) * (cy - by) - (by - ay) * (cx - bx) <= 0)
            {
                return null;
            }
            double d = 2 * (ax * (by - cy) + bx * (cy - ay) + cx * (ay - by));
            double a2 = ax * ax + ay * ay, b2 = bx * bx + by * by, c2 = cx * cx + cy * cy;
            VCircleEvent e = new VCircleEvent();
            e.NodeL = l;
            e.NodeN = n;
            e.NodeR = r;
            e.Center = new Vector((a2 * (by - cy) + b2 * (cy - ay) + c2 * (ay - by)) / d,
                                  (a2 * (cx - bx) + b2 * (ax - cx) + c2 * (bx - ax)) / d);
            if (e.Y < ys - 1e-10)
            {
                return null;
            }
            return e;
        }

        private static PointF ToPointF(Vector v)
        {
            return new PointF((float)v[0], (float)v[1]);
        }

        private static void Push(List<VEvent> heap, VEvent e)
        {
            heap.Add(e);
            int i = heap.Count - 1;
            while (i > 0 && heap[(i - 1) / 2].CompareTo(heap[i]) > 0)
            {
                VEvent t = heap[i];
                heap[i] = heap[(i - 1) / 2];
                heap[(i - 1) / 2] = t;
                i = (i - 1) / 2;
            }
        }

        private static VEvent Pop(List<VEvent> heap)
        {
            VEvent top = heap[0];
            heap[0] = heap[heap.Count - 1];
            heap.RemoveAt(heap.Count - 1);
            int i = 0;
            while (true)
            {
                int m = i, l = 2 * i + 1, r = 2 * i + 2;
                if (l < heap.Count && heap[l].CompareTo(heap[m]) < 0) m = l;
                if (r < heap.Count && heap[r].CompareTo(heap[m]) < 0) m = r;
                if (m == i) break;
                VEvent t = heap[i];
                heap[i] = heap[m];
                heap[m] = t;
                i = m;
            }
            return top;
        }
    }
}
