/*
 * Lays out one connected region of nodes with a force-directed method, moving a copy of their
 * positions until the forces settle. SymmetricalLayout copies the positions into m_arrLocations
 * and then repeats a cycle. Each cycle clears m_Forces, has ComputeForces add repulsion for every
 * node pair and attraction along adjacencies, and takes the largest force. Cool turns that force
 * into a step cap, and ComputeNewNodePositions moves each node. The cooling fields are set only in
 * the constructor, so they carry over between regions laid out by the same instance.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

using ZenlaRen.Utility;


namespace ZenlaRen.Diagram.Format
{
	/// <summary>
	/// Fruchterman-Reingold force-directed layout algorithm.
	/// </summary>
	public class NFRForceDirectedLayout : NForceDirectedBase
	{
		#region Fields
		/// <summary>
		/// The four most recent maximum forces, newest first, used by Cool to detect oscillation.
		/// </summary>
		private float m_fCoolMaxForce1;
		private float m_fCoolMaxForce2; 
		private float m_fCoolMaxForce3;
		private float m_fCoolMaxForce4;
		/// <summary>
		/// Phase 1 allows large steps; phase 2 divides the step cap by 15 and nothing here sets it
		/// back to 1.
		/// </summary>
		private int m_nCoolPhase;
		private PointF[] m_Forces;
		/// <summary>
		/// Largest distance a node may move in one iteration.
		/// </summary>
		private float m_fTemprature;
		private PointF[] m_arrLocations;
		private static readonly float s_fStopForce;
		private static readonly float s_fVibration;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes new instance of <see cref="NFRForceDirectedLayout"/> class
		/// </summary>
		public NFRForceDirectedLayout()
		{
			m_fCoolMaxForce1 = 0;
			m_fCoolMaxForce2 = 0;
			m_fCoolMaxForce3 = 0;
			m_fCoolMaxForce4 = 0;
			m_nCoolPhase = 1;
		}
		/// <summary>
		/// Static constructor
		/// </summary>
		static NFRForceDirectedLayout()
		{
			s_fStopForce = 3;
			s_fVibration = 0.01f;
		}
		#endregion
		
		#region Private methods
		private void ComputeForces(ArrayList connectedRegion)
		{   
			// Repulsion has length k²/d: for k=50 and nodes 100 apart, 2500/10000·100 = 25.
			float k2 = m_fSpringLength * m_fSpringLength;
			float len2;
			float axLen;
			int node;			
			int i, j;
			PointF f, f1, f2;
			f = new PointF();
			f1 = new PointF();
			f2 = new PointF();
			
			/// works only on OTHER NODES!
			for (j = 0; j < m_nNodesCount; j++)
			{
				for (i = 0; i < m_nNodesCount; i++)
				{
					// Visiting only j < i handles each pair once and applies equal and opposite
					// forces to both nodes.
					if (j < i)
					{
						f.X = m_arrLocations[i].X - m_arrLocations[j].X;
						f.Y = m_arrLocations[i].Y - m_arrLocations[j].Y;
						// Nodes on the same spot get an offset of (1,1) so that len2 is never
						// zero.
						if (f.X == 0 && f.Y == 0) 
						{
							f.X = 1;
							f.Y = 1;
						}
						len2 = f.X * f.X + f.Y * f.Y;
						axLen = k2 / len2;
						f1.X = axLen * f.X;
						f1.Y = axLen * f.Y;

						m_Forces[j].X -= f1.X;
						m_Forces[j].Y -= f1.Y;
						m_Forces[i].X += f1.X;
						m_Forces[i].Y += f1.Y;
					}
				}
			}
			/// Works only between adjacent nodes.
			for (j = 0; j < m_nNodesCount; j++)
			{
				ArrayList nodes = ((NNode)connectedRegion[j]).GetAdjacentNodes();
				for(node = 0; node < nodes.Count; node++)
				{
					NNode neighbour = (NNode)nodes[node];
					// A neighbour outside the region gives -1 and fails the j < neighborIndex
					// test, as does any pair already reached from its lower index.
					int neighborIndex = connectedRegion.IndexOf(neighbour);

					if (j < neighborIndex)
					{
						f.X = m_arrLocations[neighborIndex].X - m_arrLocations[j].X;
						f.Y = m_arrLocations[neighborIndex].Y - m_arrLocations[j].Y;
						if (f.X == 0 && f.Y == 0) 
						{
							f.X = 1;
							f.Y = 1;
						}
						len2 = f.X * f.X + f.Y * f.Y;
						// Attraction has length d²/k: for d=100 and k=50 the factor is 2, giving a
						// force of 200.
						axLen = (float)Math.Sqrt(len2) / m_fSpringLength;
						f2.X = axLen * f.X;
						f2.Y = axLen * f.Y;

						m_Forces[j].X += f2.X;
						m_Forces[j].Y += f2.Y;
						m_Forces[neighborIndex].X -= f2.X;
						m_Forces[neighborIndex].Y -= f2.Y;
					}
				}
			}
		}

		private float ComputeMaxForce()
		{
			float maxForce = 0;
			float force;
			for(int i=0; i < m_nNodesCount; i++)
			{
				force = VectorLen(m_Forces[i]);
				if( force > maxForce )
					maxForce = force; 
			}
			return maxForce;
		}

		private float Cool(float maxForce)
		{
			m_fCoolMaxForce4 = m_fCoolMaxForce3;
			m_fCoolMaxForce3 = m_fCoolMaxForce2; 
			m_fCoolMaxForce2 = m_fCoolMaxForce1;
			m_fCoolMaxForce1 = maxForce; 
       
			// The first and third maxima, and the second and fourth, are within 1% of the newest,
			// so forces are swinging back and forth and the steps shrink.
			if (m_fCoolMaxForce4 != 0 &&
				Math.Abs((m_fCoolMaxForce1 - m_fCoolMaxForce3) / m_fCoolMaxForce1) < s_fVibration &&
				Math.Abs((m_fCoolMaxForce2 - m_fCoolMaxForce4) / m_fCoolMaxForce1) < s_fVibration) 
				m_nCoolPhase = 2;

			if (m_nCoolPhase == 1)
				return (float) Math.Sqrt(maxForce);
			
			return (float) Math.Sqrt(maxForce)/15;
		}

		private void ComputeNewNodePositions(ArrayList connectedRegion)
		{
			float axLen, xDelta, yDelta;
			for(int i=0;i<m_nNodesCount;i++)
			{
				axLen = VectorLen(m_Forces[i]);
				// A force (300,400) of length 500 with temperature 30 is scaled to (18,24).
				if(axLen < m_fTemprature)
				{
					xDelta = m_Forces[i].X;
					yDelta = m_Forces[i].Y;
				}
				else
				{
					xDelta = (m_Forces[i].X) / axLen * m_fTemprature;
					yDelta = (m_Forces[i].Y) / axLen * m_fTemprature;
				}
				m_arrLocations[i].X += xDelta;
				m_arrLocations[i].Y += yDelta;
			}
		}
		#endregion

		#region Overriden methods from base class
		internal override void SymmetricalLayout(ArrayList connectedRegion, ArrayList positions)
		{
			m_nNodesCount = connectedRegion.Count;
			if(m_nNodesCount <= 1) // if there is only one node in array connectedRegion, we have nothing to do
				return;	  
			
			m_Forces = new PointF[m_nNodesCount];
			// Positions must hold one PointF per node, in region order.
			m_arrLocations = (PointF[])positions.ToArray(typeof(System.Drawing.PointF));
			
			/// Algorithm
			ComputeForces(connectedRegion);
			/// Get max force from array of forces
			float maxForce = ComputeMaxForce();
			/// Repeat until max force is lower than StopForce
			int i, j;
			// Iteration stops after m_nMaxIteration passes or once no force exceeds 3.
			for(int g = 0; g < m_nMaxIteration && maxForce > s_fStopForce; g++)
			{
				/// Reset the forces
				for(j = 0; j < m_nNodesCount; j++)
				{
					m_Forces[j] = new PointF(0, 0);
				}
				ComputeForces(connectedRegion);
				maxForce = ComputeMaxForce();
				m_fTemprature = Cool(maxForce);
				ComputeNewNodePositions(connectedRegion);
			}

			// The caller's list is refilled in place with the new locations.
			positions.Clear();
			positions.AddRange(m_arrLocations);
		}
		#endregion
	}
}
