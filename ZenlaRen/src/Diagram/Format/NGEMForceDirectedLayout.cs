using System;
using System.Drawing;
using System.Collections;
using ZenlaRen.Utility;
using ZenlaRen.Standard;

namespace ZenlaRen.Diagram.Format
{
	/// <summary>
	/// An implementation of the GEM force directed layout algorithm.
	/// </summary>
	public class NGEMForceDirectedLayout : NForceDirectedBase
	{
		#region constants
		/// <summary>
		/// Caps the squared distance used for edge attraction so that multiplying it by a
		/// coordinate difference stays within int range.
		/// </summary>
		private static readonly int s_nMaxAttract = 1 << 20;
		/// <summary>
		/// Initial size of the selection map used by GemSelect; it is enlarged for a connected part
		/// with more nodes than this.
		/// </summary>
		private static readonly int s_nVMax = 400;
		private static readonly float s_fMaxTempI = 1.0f;
		private static readonly float s_fMaxTempA = 1.5f;
		private static readonly float s_fMaxTempO = 1.5f;
		private static readonly float s_fStartTempI = 0.3f;
		private static readonly float s_fStartTempA = 1.0f;
		private static readonly float s_fStartTempO = 1.0f;
		private static readonly float s_fFinalTempI = 0.1f;
		/// <summary>
		/// The Arrange phase stops once total temperature falls below FinalTempA² × spring length²
		/// × node count.
		/// </summary>
		private static readonly float s_fFinalTempA = 0.02f;
		/// <summary>
		/// A final temperature of zero makes the Optimize threshold zero, so Optimize runs until
		/// the iteration limit or until every heat term reaches zero.
		/// </summary>
		private static readonly float s_fFinalTempO = 0.0f;
		private static readonly float s_fMaxIterI = 10;
		private static readonly float s_fMaxIterA = 3;
		private static readonly float s_fMaxIterO = 3;
		private static readonly float s_fGravityI = 0.1f;
		private static readonly float s_fOscillationI = 0.4f;
		private static readonly float s_fRotationI = 0.5f;
		private static readonly float s_fShakeI = 0.2f;
		private static readonly float s_fGravityA = 0.1f;
		private static readonly float s_fOscillationA = 0.4f;
		private static readonly float s_fRotationA = 0.9f;
		private static readonly float s_fShakeA = 0.3f;
		private static readonly float s_fGravityO = 0.1f;
		private static readonly float s_fOscillationO = 0.4f;
		private static readonly float s_fRotationO = 0.9f;
		private static readonly float s_fShakeO = 0.3f;
		#endregion constants
		#region fields
		private Queue m_Queue = null;
		private int[] m_arrMap = null;
		private PointF m_ptI;
		private PointF m_ptD;
		private PointF m_ptP;
		private int m_nIterationCount;
		private int m_nTemprature;
		private PointF m_ptPositionSum;
		private int m_nMaxTemp;
		private float m_fOscillation;
		private float m_fRotation;
		private float m_fElensqr;
		private NGEMNode[] m_arrGEMNodes;
		/// <summary>
		/// Sentinel passed to GemBfs to continue an existing search, and returned by it when the
		/// queue is empty.
		/// </summary>
		private int m_nFlag = -1;
		#endregion fields
		/// <summary>
		/// Initializes a new instance of the <see cref="NGEMForceDirectedLayout"/> class.
		/// </summary>
		public NGEMForceDirectedLayout()
		{
			m_ptI = new PointF();
			m_ptD = new PointF();
			m_ptP = new PointF();
			m_ptPositionSum = new PointF();
			// Cached squared spring length, used in every repulsion and attraction term; it must
			// be kept in step with m_fSpringLength.
			m_fElensqr = (float)Math.Pow(m_fSpringLength, 2);
			m_Queue = new Queue();
			m_arrMap = new int[s_nVMax];
		}
		/// <summary>
		/// Gets or sets the spring's length.
		/// </summary>
		/// <value>The spring's length.</value>
		internal override float LocalSpringLength
		{
			get
			{
				return m_fSpringLength;
			}
			set
			{
				m_fSpringLength = value;
				// Recomputed here so the impulse functions never see a stale squared length.
				m_fElensqr = (float)Math.Pow(m_fSpringLength, 2);
			}
		}
		#region BFS
		/// <summary>
		/// Breath first search.
		/// </summary>
		/// <param name="root"></param>
		/// <param name="connectedRegion"></param>
		/// <returns></returns>
		private int GemBfs(int root, ArrayList connectedRegion)
		{
			int u;
			if (root != m_nFlag)
			{
				m_Queue.Clear();
				// Root 0 takes the else branch and is negated to 0, so a search from index 0 does
				// not clear earlier marks.
				if (root > 0)
				{
					for (u = 0; u < m_nNodesCount; u++)
						m_arrGEMNodes[u].Mark = 0;
				}
				else
					root = -root;
				m_Queue.Enqueue(root);
				m_arrGEMNodes[root].Mark = 1;
			}
			// if the queue is empty, returned a flag indicating that
			// no more new candidate to be chosen as a new root
			if (m_Queue.Count == 0)// empty
				return m_nFlag;
			u = (int)m_Queue.Dequeue(); // Dequeue an element from the queue
			int v;
			// enqueue u's unmarked adjcent nodes from connected region.
			ArrayList adjNodes = ((NNode)connectedRegion[u]).GetAdjacentNodes();
			for (int i = 0; i < adjNodes.Count; i++)
			{
				NNode node = (NNode)adjNodes[i];
				// Adjacent nodes must belong to connectedRegion; IndexOf returns -1 otherwise and
				// the array access fails.
				v = connectedRegion.IndexOf(node);
				if (m_arrGEMNodes[v].Mark == 0)
				{
					m_Queue.Enqueue(v);
					m_arrGEMNodes[v].Mark = m_arrGEMNodes[u].Mark + 1;
				}
			}
			return u;
		}
		#endregion
		#region GraphCenter
		/// <summary>
		/// Graphs the center.
		/// </summary>
		/// <param name="connectedRegion"></param>
		/// <returns></returns>
		private int GraphCenter(ArrayList connectedRegion)
		{
			// obtain all path from u to v and record mark number
			int rv = 0;
			int v = 0;
			int w;
			// Starts above any possible depth, since depths run from 1 to the node count.
			int minMark = m_nNodesCount + 1;
			for (int u = 0; u < m_nNodesCount; u++)
			{
				for (w = GemBfs(u, connectedRegion); w != m_nFlag && m_arrGEMNodes[w].Mark < minMark; w = GemBfs(m_nFlag, connectedRegion))
					v = w;
				if (m_arrGEMNodes[v].Mark < minMark)
				{
					minMark = m_arrGEMNodes[v].Mark;
					rv = u;
				}
			}
			return rv;
		}
		#endregion
		#region GEMInitialize
		/// <summary>
		/// GEM Initialize.
		/// </summary>
		/// <param name="startTemp"></param>
		/// <param name="connectedRegion"></param>
		private void VertexDataInit(float startTemp, ArrayList connectedRegion)
		{
			m_nTemprature = 0;
			m_ptPositionSum.X = m_ptPositionSum.Y = 0;
			for (int i = 0; i < m_nNodesCount; i++)
			{
				// Every node starts with the same heat. The global temperature is the sum of
				// squared heats; for example, a start temperature of 0.3 and a spring length of
				// 100 give heat 30 and 900 per node.
				m_arrGEMNodes[i].Heat = (int)(startTemp * m_fSpringLength);
				m_nTemprature += (int)Math.Pow(m_arrGEMNodes[i].Heat, 2);
				m_arrGEMNodes[i].Imp.X = m_arrGEMNodes[i].Imp.Y = 0;
				m_arrGEMNodes[i].Dir = 0;
				NNode node = (NNode)connectedRegion[i];
				// Mass grows by one for every three neighbours, using integer division: 0–2
				// neighbours give mass 1, and 3–5 give mass 2.
				m_arrGEMNodes[i].Mass = 1 + node.GetAdjacentNodes().Count / 3;
				// m_ptPositionSum holds the sum of positions, not their mean; the impulse functions
				// divide it by the node count.
				m_ptPositionSum.X += m_arrGEMNodes[i].Location.X;
				m_ptPositionSum.Y += m_arrGEMNodes[i].Location.Y;
			}
		}
		#endregion
		#region ImpulseI
		/// <summary>
		/// Calculate a vertex's impulse with respect to I equation.
		/// </summary>
		/// <param name="v"></param>
		/// <param name="connectedRegion"></param>
		/// <returns></returns>
		private PointF ImpulseI(int v, ArrayList connectedRegion)
		{
			int i;
			int k;
			PointF impulse = new PointF();
			PointF dist = new PointF();
			PointF p = new PointF();
			p.X = m_arrGEMNodes[v].Location.X;
			p.Y = m_arrGEMNodes[v].Location.Y;
			k = (int)(s_fShakeI * m_fSpringLength);
			// Uniform jitter in [-k, k]. k is shake × spring length, so 0.2 × 100 gives ±20.
			impulse.X = (float)(Math.Abs(m_Random.Next()) % (2 * k + 1) - k);
			impulse.Y = (float)(Math.Abs(m_Random.Next()) % (2 * k + 1) - k);
			impulse.X += (int)(((m_ptPositionSum.X / m_nNodesCount) - p.X) * m_arrGEMNodes[v].Mass * s_fGravityI);
			impulse.Y += (int)(((m_ptPositionSum.Y / m_nNodesCount) - p.Y) * m_arrGEMNodes[v].Mass * s_fGravityI);
			for (i = 0; i < m_nNodesCount; i++)
			{
				if (m_arrGEMNodes[i].Mark > 0)
				{
					dist.X = p.X - m_arrGEMNodes[i].Location.X;
					dist.Y = p.Y - m_arrGEMNodes[i].Location.Y;
					k = (int)(dist.X * dist.X + dist.Y * dist.Y);
					if (k != 0)
					{
						// The repulsion magnitude is about spring length² / distance, which falls
						// off with distance.
						impulse.X += (int)(dist.X * m_fElensqr / k);
						impulse.Y += (int)(dist.Y * m_fElensqr / k);
					}
				}
			}
			ArrayList adjNodes = ((NNode)connectedRegion[v]).GetAdjacentNodes();
			for (int j = 0; j < adjNodes.Count; j++)
			{
				NNode node = (NNode)adjNodes[j];
				i = connectedRegion.IndexOf(node);
				if (m_arrGEMNodes[i].Mark > 0)
				{
					dist.X = p.X - m_arrGEMNodes[i].Location.X;
					dist.Y = p.Y - m_arrGEMNodes[i].Location.Y;
					k = (int)((dist.X * dist.X + dist.Y * dist.Y) / m_arrGEMNodes[v].Mass);
					k = Math.Min(k, s_nMaxAttract);
					impulse.X -= (int)(dist.X * k / m_fElensqr);
					impulse.Y -= (int)(dist.Y * k / m_fElensqr);
				}
			}
			return impulse;
		}
		#endregion
		#region Axis Fork
		/// <summary>
		/// Project the segment (w,v) to the segment (u,v).
		/// </summary>
		/// <param name="u"></param>
		/// <param name="w"></param>
		/// <param name="v"></param>
		/// <returns></returns>
		private PointF EVDistance(int u, int w, int v)
		{
			int s;
			int denominator;
			PointF u1 = new PointF();
			PointF w1 = new PointF();
			PointF v1 = new PointF();
			u1.X = m_arrGEMNodes[u].Location.X;
			u1.Y = m_arrGEMNodes[u].Location.Y;
			w1.X = m_arrGEMNodes[w].Location.X;
			w1.Y = m_arrGEMNodes[w].Location.Y;
			v1.X = m_arrGEMNodes[v].Location.X;
			v1.Y = m_arrGEMNodes[v].Location.Y;
			w1.X -= u1.X;
			w1.Y -= u1.Y;
			s = (int)(w1.X * (v1.X - u1.X) + w1.Y * (v1.Y - u1.Y));
			denominator = (int)(w1.X * w1.X + w1.Y * w1.Y);
			if (s < 0)
				s = 0;
			if (s > denominator)
				s = denominator = 1;
			// Reduce depths of s and denominator
			unchecked
			{
				// When s is 2^17 or more, both values are divided by s>>16 so that w1 × s stays
				// small in the following multiply.
				if (s >> 17 != 0)
				{
					denominator /= s >> 16;
					s /= s >> 16;
				}
			}
			u1.X += w1.X * s / denominator;
			u1.Y += w1.Y * s / denominator;
			return u1;
		}
		#endregion
		#region ImpulseO
		/// <summary>
		/// Calculate a vertex's impulse with respect to O equation.
		/// </summary>
		/// <param name="v"></param>
		/// <param name="connectedRegion"></param>
		/// <returns></returns>
		private PointF ImpulseO(int v, ArrayList connectedRegion)
		{
			int i;
			int j;
			int k;
			PointF impulse = new PointF();
			PointF dist = new PointF();
			PointF p = new PointF();
			p.X = m_arrGEMNodes[v].Location.X;
			p.Y = m_arrGEMNodes[v].Location.Y;
			k = (int)(s_fShakeO * m_fSpringLength);
			impulse.X = (float)(Math.Abs(m_Random.Next()) % (2 * k + 1) - k);
			impulse.Y = (float)(Math.Abs(m_Random.Next()) % (2 * k + 1) - k);
			impulse.X += (int)((m_ptPositionSum.X / m_nNodesCount - p.X) * m_arrGEMNodes[v].Mass * s_fGravityO);
			impulse.Y += (int)((m_ptPositionSum.Y / m_nNodesCount - p.Y) * m_arrGEMNodes[v].Mass * s_fGravityO);
			for (i = 0; i < m_nNodesCount; i++)
			{
				ArrayList adjNodes = ((NNode)connectedRegion[i]).GetAdjacentNodes();
				for (j = 0; j < adjNodes.Count; j++)
				{
					NNode node = (NNode)adjNodes[j];
					int u = connectedRegion.IndexOf(node);
					if (i < u)
					{
						if (i != v && u != v)
						{
							dist.X = (m_arrGEMNodes[i].Location.X + m_arrGEMNodes[u].Location.X) / 2 - p.X;
							dist.Y = (m_arrGEMNodes[i].Location.Y + m_arrGEMNodes[u].Location.Y) / 2 - p.Y;
							k = (int)(dist.X * dist.X + dist.Y * dist.Y);
							// Edges whose midpoint is within about 2.8 spring lengths use the true
							// distance to the segment instead of the distance to the midpoint.
							if (k < 8 * m_fElensqr)
							{
								dist = EVDistance(i, u, v);
								dist.X -= p.X;
								dist.Y -= p.Y;
								k = (int)(dist.X * dist.X + dist.Y * dist.Y);
							}
							if (k != 0)
							{
								impulse.X = (int)(impulse.X - dist.X * m_fElensqr / k);
								impulse.Y = (int)(impulse.Y - dist.Y * m_fElensqr / k);
							}
						}
						else
						{
							int w = i;
							if (i == v)
								w = u;
							dist.X = p.X - m_arrGEMNodes[w].Location.X;
							dist.Y = p.Y - m_arrGEMNodes[w].Location.Y;
							k = (int)((dist.X * dist.X + dist.Y * dist.Y) / (m_arrGEMNodes[v].Mass));
							k = Math.Min(k, s_nMaxAttract);
							impulse.X = (int)(impulse.X - dist.X * k / m_fElensqr);
							impulse.Y = (int)(impulse.Y - dist.Y * k / m_fElensqr);
						}
					}
				}
			}
			return impulse;
		}
		#endregion
		#region ImpulseA
		/// <summary>
		/// Calculate a vertex's impulse with respect to A equation.
		/// </summary>
		/// <param name="v"></param>
		/// <param name="connectedRegion"></param>
		/// <returns></returns>
		private PointF ImpulseA(int v, ArrayList connectedRegion)
		{
			m_ptP.X = m_arrGEMNodes[v].Location.X;
			m_ptP.Y = m_arrGEMNodes[v].Location.Y;
			int i;
			int j;
			int k = (int)(s_fShakeA * m_fSpringLength);
			// This evaluates to k + 1, so the shake here lies in [0, k] and is not centred on zero
			// as in ImpulseI and ImpulseO.
			int range = (2 * k + 1) - k;
			m_ptI.X = (float)(Math.Abs(m_Random.Next()) % range);
			m_ptI.Y = (float)(Math.Abs(m_Random.Next()) % range);
			float fGravity = m_arrGEMNodes[v].Mass * s_fGravityA;
			m_ptI.X += (int)((m_ptPositionSum.X / m_nNodesCount - m_ptP.X) * fGravity);
			m_ptI.Y += (int)((m_ptPositionSum.Y / m_nNodesCount - m_ptP.Y) * fGravity);
			for (i = 0; i < m_nNodesCount; i++)
			{
				m_ptD.X = m_ptP.X - m_arrGEMNodes[i].Location.X;
				m_ptD.Y = m_ptP.Y - m_arrGEMNodes[i].Location.Y;
				k = (int)(m_ptD.X * m_ptD.X + m_ptD.Y * m_ptD.Y);
				if (k != 0)
				{
					fGravity = m_fElensqr / k;
					m_ptD.X = (int)(m_ptD.X * fGravity);
					m_ptD.Y = (int)(m_ptD.Y * fGravity);
					m_ptI.X += m_ptD.X;
					m_ptI.Y += m_ptD.Y;
				}
			}
			ArrayList adjNodes = ((NNode)connectedRegion[v]).GetAdjacentNodes();
			for (j = 0; j < adjNodes.Count; j++)
			{
				NNode node = (NNode)adjNodes[j];
				i = connectedRegion.IndexOf(node);
				m_ptD.X = m_ptP.X - m_arrGEMNodes[i].Location.X;
				m_ptD.Y = m_ptP.Y - m_arrGEMNodes[i].Location.Y;
				k = (int)((m_ptD.X * m_ptD.X + m_ptD.Y * m_ptD.Y) / m_arrGEMNodes[v].Mass);
				// avoid overflow
				k = Math.Min(k, s_nMaxAttract);
				fGravity = k / m_fElensqr ;
				m_ptD.X = (int)(m_ptD.X * fGravity);
				m_ptD.Y = (int)(m_ptD.Y * fGravity);
				m_ptI.X -= m_ptD.X;
				m_ptI.Y -= m_ptD.Y;
			}
			return m_ptI;
		}
		#endregion
		#region Displace
		/// <summary>
		/// Displace a node according its impulse i and update the middle of Vertex and global data
		/// </summary>
		/// <param name="v"></param>
		/// <param name="i"></param>
		private void Displace(int v, PointF i)
		{
			if (i.X != 0 || i.Y != 0)
			{
				int h;
				// Very large impulses are scaled down first so that squaring them in the next
				// length calculation stays small.
				int d = (int)(Math.Max(Math.Abs(i.X), Math.Abs(i.Y)) / 16384);
				if (d > 1)
				{
					i.X = i.X / d;
					i.Y = i.Y / d;
				}
				h = m_arrGEMNodes[v].Heat;
				d = (int)(Math.Sqrt(i.X * i.X + i.Y * i.Y));
				// If the length truncates to 0 (both components under 1), this divides by zero.
				i.X = i.X * h / d;
				i.Y = i.Y * h / d;
				m_arrGEMNodes[v].Location.X += i.X;
				m_arrGEMNodes[v].Location.Y += i.Y;
				m_ptPositionSum.X += i.X;
				m_ptPositionSum.Y += i.Y;
				d = (int)(h * Math.Sqrt(m_arrGEMNodes[v].Imp.X * m_arrGEMNodes[v].Imp.X + m_arrGEMNodes[v].Imp.Y * m_arrGEMNodes[v].Imp.Y));
				if (d != 0)
				{
					// The old heat is removed from, and the new one added to, the global
					// temperature sum so that the sum stays consistent.
					m_nTemprature -= h * h;
					h += (int)((h * m_fOscillation) * (i.X * m_arrGEMNodes[v].Imp.X + i.Y * m_arrGEMNodes[v].Imp.Y ) / d);
					h = Math.Min(h, m_nMaxTemp);
					m_arrGEMNodes[v].Dir += (int)(m_fRotation * (i.X * m_arrGEMNodes[v].Imp.Y - i.Y * m_arrGEMNodes[v].Imp.X) / d);
					h -= h * Math.Abs(m_arrGEMNodes[v].Dir) / m_nNodesCount;
					h = Math.Max(h, 2);
					m_nTemprature += h * h;
					m_arrGEMNodes[v].Heat = h;
				}
				m_arrGEMNodes[v].Imp.X = i.X;
				m_arrGEMNodes[v].Imp.Y = i.Y;
			}
		}
		#endregion
		#region Insert
		/// <summary>
		/// The insert phase.
		/// </summary>
		/// <param name="connectedRegion"></param>
		private void Insert(ArrayList connectedRegion)
		{
			VertexDataInit(s_fStartTempI, connectedRegion);
			m_fOscillation = s_fOscillationI;
			m_fRotation = s_fRotationI;
			m_nMaxTemp = (int)(s_fMaxTempI * m_fSpringLength);

			int i;
			int v = GraphCenter(connectedRegion);
			// reset all marks and mark the center vertex.
			for (i = 0; i < m_arrGEMNodes.Length; i++)
				m_arrGEMNodes[i].Mark = 0;
			m_arrGEMNodes[v].Mark = -1;
			// Arrange vertex position until all vertexes are arranged.
			int u;
			for (i = 0; i < m_nNodesCount; i++)
			{
				int markNum = 0;
				// obtain the vertex which has largest Mark value
				for (u = 0; u < m_nNodesCount; u++)
				{
					if (m_arrGEMNodes[u].Mark < markNum)
					{	// Mark[v] < Mark[u]
						markNum = m_arrGEMNodes[u].Mark;
						v = u;
					}
				}
				m_arrGEMNodes[v].Mark = 1;
				NNode node = (NNode)connectedRegion[v];
				ArrayList adjNodes = node.GetAdjacentNodes();
				for (int j = 0; j < adjNodes.Count; j++)
				{
					NNode adjNode = (NNode)adjNodes[j];
					u = connectedRegion.IndexOf(adjNode);
					// all Vertex's Mark is all ready based on the Mark of v.
					if (m_arrGEMNodes[u].Mark > 0)
						continue;
					m_arrGEMNodes[u].Mark--;
				}
				// reset center of mass as original point.
				m_arrGEMNodes[v].Location.X = m_arrGEMNodes[v].Location.Y = 0;
				if (i > 0)// if there are not only one unmarked point
				{
					// Update center of mass
					markNum = 0;
					for (int j = 0; j < adjNodes.Count; j++)
					{
						NNode adjNode = (NNode)adjNodes[j];
						u = connectedRegion.IndexOf(adjNode);
						if (m_arrGEMNodes[u].Mark > 0)
						{
							m_arrGEMNodes[v].Location.X += m_arrGEMNodes[u].Location.X;
							m_arrGEMNodes[v].Location.Y += m_arrGEMNodes[u].Location.Y;
							markNum++;
						}
					}
					// commpute the center point of u and v.
					if (markNum > 1)
					{
						m_arrGEMNodes[v].Location.X /= markNum;
						m_arrGEMNodes[v].Location.Y /= markNum;
					}
					// Arrange Vertexes position
					markNum = 0;
					// At most MaxIterI moves per inserted node, stopping early once the node cools
					// to FinalTempI × spring length.
					while (markNum++ < s_fMaxIterI && m_arrGEMNodes[v].Heat > s_fFinalTempI * m_fSpringLength)
						Displace(v, ImpulseI(v, connectedRegion));
				}
			}
		}
		#endregion
		#region ARound
		/// <summary>
		/// Local arrange.
		/// </summary>
		/// <param name="connectedRegion"></param>
		private void ARound(ArrayList connectedRegion)
		{
			for (int i = 0; i < m_nNodesCount; i++)
			{
				int u = GemSelect();
				Displace(u, ImpulseA(u, connectedRegion));
				m_nIterationCount++;
			}
		}
		#endregion
		#region GemSelect
		/// <summary>
		/// GEM When arranging or optimizing, this function will be used in every subsequent round.
		/// </summary>
		/// <returns></returns>
		private int GemSelect()
		{
			int i;
			int j;
			// when beginning a new round.
			if (m_nIterationCount == 0)
			{
				// arrange the node in order.
				for (j = 0; j < m_nNodesCount; j++)
					m_arrMap[j] = j;
			}
			// When the iteration in a round not finished, Rest is larger than 0
			int nNodesCount = m_nNodesCount - 1;
			// Needs at least two nodes; with one node the modulo divides by zero, and
			// SymmetricalLayout guards against this.
			int nRest = m_nNodesCount - 1 - (m_nIterationCount % nNodesCount);
			// Select a random position
			j = Math.Abs(m_Random.Next()) % nRest;
			// exchange the vertex in the random position with the last vertex in Map
			i = m_arrMap[j];
			m_arrMap[j] = m_arrMap[nRest];
			m_arrMap[nRest] = i;
			return i;
		}
		#endregion
		#region ORound
		/// <summary>
		/// Local optimize.
		/// </summary>
		/// <param name="connectedRegion"></param>
		private void ORound(ArrayList connectedRegion)
		{
			for (int i = 0; i < m_nNodesCount; i++)
			{
				int u = GemSelect();
				Displace(u, ImpulseO(u, connectedRegion));
				m_nIterationCount++;
			}
		}
		#endregion
		#region Arrange
		/// <summary>
		/// Arrange.
		/// </summary>
		/// <param name="connectedRegion"></param>
		private void Arrange(ArrayList connectedRegion)
		{
			// initialize the layout temperature
			VertexDataInit(s_fStartTempA, connectedRegion);
			m_fOscillation = s_fOscillationA;
			m_fRotation = s_fRotationA;
			m_nMaxTemp = (int)(s_fMaxTempA * m_fSpringLength);

			// Target temperature: FinalTempA² × spring length² × node count. Iterations are
			// limited to MaxIterA × n².
			int nTargetTemp = (int)(s_fFinalTempA * s_fFinalTempA * m_fElensqr * m_nNodesCount);
			int nMaxIterations = (int)(s_fMaxIterA * m_nNodesCount * m_nNodesCount);
			m_nIterationCount = 0;
			while (m_nTemprature > nTargetTemp && m_nIterationCount < nMaxIterations)
				ARound(connectedRegion);
		}
		#endregion
		#region Optimize
		/// <summary>
		/// Optimize.
		/// </summary>
		/// <param name="connectedRegion"></param>
		private void Optimize(ArrayList connectedRegion)
		{
			// initialize the layout temperature
			VertexDataInit(s_fStartTempO, connectedRegion);
			m_fOscillation = s_fOscillationO;
			m_fRotation = s_fRotationO;
			m_nMaxTemp = (int)(s_fMaxTempO * m_fSpringLength);
			// optimize the result by reducing crosses between edges.
			int nTargetTemp = (int)(s_fFinalTempO * s_fFinalTempO * m_fElensqr * m_nNodesCount);
			// m_nIterationCount is reset here, so iterations already used by Arrange do not count
			// toward this limit.
			int nMaxIterations = (int)(s_fMaxIterO * m_nNodesCount * m_nNodesCount);
			m_nIterationCount = 0;
			while (m_nTemprature > nTargetTemp && m_nIterationCount < nMaxIterations)
				ORound(connectedRegion);
		}
		#endregion
		#region SymmetricalLayout
		/// <summary>
		/// GEM force directed layout.
		/// </summary>
		/// <param name="connectedRegion"></param>
		/// <param name="positions"></param>
		internal override void SymmetricalLayout(ArrayList  connectedRegion, ArrayList positions)
		{
			m_nNodesCount = connectedRegion.Count;

			if (m_nNodesCount > 1)
			{
				m_arrGEMNodes = new NGEMNode[m_nNodesCount];
				if (m_arrMap.Length < m_nNodesCount)
					m_arrMap = new int[m_nNodesCount];
				for (int i = 0; i < m_nNodesCount; i++)
				{
					m_arrGEMNodes[i].Imp = new PointF();
					m_arrGEMNodes[i].Location = (PointF)positions[i];
				}
				Insert(connectedRegion);
				Arrange(connectedRegion);
				Optimize(connectedRegion);
				for (int i = 0; i < m_nNodesCount; i++)
					positions[i] = m_arrGEMNodes[i].Location;
			}
		}
		#endregion
	}
}
