using System;
using System.Collections.Generic;

namespace Library11x11
{
	public partial class Generator
	{
		/// <summary>A border between the Voronoi cells of two footballers: the points as near to one as to the other.</summary>
		private class VoronoiEdge
		{
			public Coords a, b;

			public VoronoiEdge(Coords a_, Coords b_)
			{
				a = a_;
				b = b_;
			}
		}

		/// <summary>A pass considered: to whom, to which point, and how it was rated.</summary>
		private class PassDecision
		{
			public FootballerOnField Receiver;
			public Coords Point;
			public double Rating;
		}

		/// <summary>Rates the passes a footballer can make, against the cells of the defending footballers.</summary>
		private class DecisionSystem
		{
			public const double PASS_SPEED = 16;
			public const double DEFENDER_SPEED = 6;
			public const double DEFENDER_REACTION = 0.3;
			public const double MIN_PASS = 4;
			public const double MAX_PASS = 40;
			public const double LEAD = 4;

			private readonly TimeGenerator _generator;

			public DecisionSystem(TimeGenerator generator)
			{
				_generator = generator;
			}

			/// <summary>
			/// The edges of the Voronoi diagram of the footballers, clipped to the pitch: each
			/// cell is the pitch cut by the bisectors with every other footballer, and a side of a
			/// cell that is not on the touchlines is an edge (counted once).
			/// </summary>
			public List<VoronoiEdge> calcVoronoiForAllField(List<FootballerOnField> sites)
			{
				List<VoronoiEdge> edges = new List<VoronoiEdge>();
				for (int i = 0; i < sites.Count; i++)
				{
					Coords si = sites[i].coords;
					List<Coords> cell = new List<Coords> {
						new Coords(0, 0), new Coords(Configuration.FIELD_LENGTH, 0),
						new Coords(Configuration.FIELD_LENGTH, Configuration.FIELD_WIDTH), new Coords(0, Configuration.FIELD_WIDTH) };
					List<int> owners = new List<int> { -1, -1, -1, -1 };
					for (int j = 0; j < sites.Count && cell.Count > 0; j++)
					{
						if (j == i) continue;
						clip(cell, owners, si, sites[j].coords, j);
					}
					for (int k = 0; k < cell.Count; k++)
						if (owners[k] > i) edges.Add(new VoronoiEdge(cell[k], cell[(k + 1) % cell.Count]));
				}
				return edges;
			}

			/// <summary>
			/// Keeps the part of the polygon nearer to s than to o (Sutherland-Hodgman). owners[k]
			/// names the site whose bisector the side from vertex k lies on (-1: a touchline).
			/// </summary>
			private static void clip(List<Coords> poly, List<int> owners, Coords s, Coords o, int ownerIndex)
			{
				double nx = o.X - s.X, ny = o.Y - s.Y;
				double c = (o.X * o.X + o.Y * o.Y - s.X * s.X - s.Y * s.Y) / 2;
				if (GMath.Equal(nx, 0) && GMath.Equal(ny, 0)) return;
				List<Coords> outPoly = new List<Coords>();
				List<int> outOwners = new List<int>();
				for (int k = 0; k < poly.Count; k++)
				{
					Coords p = poly[k], q = poly[(k + 1) % poly.Count];
					double fp = p.X * nx + p.Y * ny - c, fq = q.X * nx + q.Y * ny - c;
					bool pin = GMath.LessOrEqual(fp, 0), qin = GMath.LessOrEqual(fq, 0);
					if (pin)
					{
						outPoly.Add(p);
						outOwners.Add(qin ? owners[k] : owners[k]);
					}
					if (pin != qin)
					{
						double t = fp / (fp - fq);
						Coords x = new Coords(p.X + (q.X - p.X) * t, p.Y + (q.Y - p.Y) * t);
						outPoly.Add(x);
						// Leaving: the new side runs along the bisector; entering: it continues the old side.
						outOwners.Add(pin ? ownerIndex : owners[k]);
					}
				}
				poly.Clear();
				poly.AddRange(outPoly);
				owners.Clear();
				owners.AddRange(outOwners);
			}

			/// <summary>The best rated pass to a teammate (to his feet or a few metres ahead of him), or null when there is nobody to pass to.</summary>
			public PassDecision getPassByEvaluatingFunction(FootballerOnField passer, Func<FootballerOnField, FootballerOnField, Coords, double> rate)
			{
				PassDecision best = null;
				foreach (FootballerOnField mate in passer.team.footballersOnField)
				{
					if (mate == passer || (mate.isGoalkeeper && GMath.Greater(passer.team.depth(passer.coords), 35))) continue;
					Coords ahead = new Coords(Geometry.clamp(mate.coords.X + passer.team.direction * LEAD, 1, Configuration.FIELD_LENGTH - 1), mate.coords.Y);
					foreach (Coords point in new[] { mate.coords, ahead })
					{
						double r = rate(passer, mate, point);
						if (best == null || GMath.Greater(r, best.Rating))
							best = new PassDecision { Receiver = mate, Point = new Coords(point), Rating = r };
					}
				}
				return best;
			}

			/// <summary>
			/// How safe a pass is: the least time margin of a defender reaching the ball's path
			/// (capped), the space around the point, less a share for each border between
			/// defenders' cells the ball crosses and for its length. Passes shorter than MIN_PASS
			/// or longer than MAX_PASS rate -1.
			/// </summary>
			public double ratePassPointByReliability(FootballerOnField passer, FootballerOnField receiver, Coords point)
			{
				double dist = passer.coords.distanceTo(point);
				if (GMath.Less(dist, MIN_PASS) || GMath.Greater(dist, MAX_PASS)) return -1;
				double margin = 1.5, space = 10;
				foreach (FootballerOnField enemy in passer.team.enemyTeam.footballersOnField)
				{
					double t;
					double d = Geometry.distanceToSegment(enemy.coords, passer.coords, point, out t);
					double tEnemy = d / DEFENDER_SPEED + DEFENDER_REACTION;
					double tBall = t * dist / PASS_SPEED;
					margin = GMath.Min(margin, tEnemy - tBall);
					space = GMath.Min(space, enemy.coords.distanceTo(point));
				}
				int crossings = 0;
				foreach (VoronoiEdge e in passer.team.teamLogic.voronoiEdges)
					if (segmentsCross(passer.coords, point, e.a, e.b)) crossings++;
				return margin + space * 0.1 - crossings * 0.15 - dist * 0.01;
			}

			/// <summary>How far a pass takes the ball toward the enemy goal, for passes safe enough; an unsafe one rates its reliability less one.</summary>
			public double ratePassPointByDistanceToGate(FootballerOnField passer, FootballerOnField receiver, Coords point)
			{
				double reliability = ratePassPointByReliability(passer, receiver, point);
				if (GMath.Less(reliability, 0.1)) return reliability - 1;
				double progress = passer.team.depth(point) - passer.team.depth(passer.coords);
				return progress / 20 + reliability * 0.3;
			}

			private static bool segmentsCross(Coords p1, Coords p2, Coords q1, Coords q2)
			{
				double d1 = cross(q1, q2, p1), d2 = cross(q1, q2, p2), d3 = cross(p1, p2, q1), d4 = cross(p1, p2, q2);
				return ((GMath.Greater(d1, 0) && GMath.Less(d2, 0)) || (GMath.Less(d1, 0) && GMath.Greater(d2, 0)))
					&& ((GMath.Greater(d3, 0) && GMath.Less(d4, 0)) || (GMath.Less(d3, 0) && GMath.Greater(d4, 0)));
			}

			private static double cross(Coords a, Coords b, Coords c)
			{
				return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
			}
		}
	}
}
