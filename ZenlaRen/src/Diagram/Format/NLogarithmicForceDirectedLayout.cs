/*
 * Lays out one connected group of nodes by force-directed relaxation with logarithmic springs.
 * Linked nodes pull toward the spring length, and in a second phase every pair of nodes also
 * repels. SymmetricalLayout copies the positions into m_arrLocations, indexed like
 * connectedRegion, and calls Relax for each node in turn. Relax updates locations in place, so
 * later nodes in the same pass see the earlier moves. Each phase ends when no node moved more than
 * 0.5 in a pass or after m_nMaxIteration passes, and the results are written back into positions.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Utility;
using ZenlaRen.Diagram;

using ZenlaRen.Standard;
using ZenlaRen.Geometry;
using ZenlaRen.Comparers;

namespace ZenlaRen.Diagram.Format
{
  /// <summary>
  /// NLogarithmicForceDirectedLayout
  /// </summary>
  public class NLogarithmicForceDirectedLayout : NForceDirectedBase
  {
    #region Static info

    private static readonly float s_fCoef = 0.3F;
    private static readonly float s_fSmallOffset = 0.1F;
    private static readonly float s_fMaxStep = 100F;

    #endregion Static info

    #region Private members

    private float m_fStiffness;
    private float m_fElectricalRepulsion;
    private float m_fIncrement;
    private PointF[] m_arrLocations;

    #endregion Private members

    /// <summary>
    /// NLogarithmicForceDirectedLayout
    /// </summary>
    public NLogarithmicForceDirectedLayout():base()
    {
      this.m_fIncrement=0.5F;
      this.m_fStiffness = 40F;
      this.m_fSpringLength = 100F;
      // Repulsion strength is tied to spring length and stiffness: 0.3 × 100 × 40 = 1200 by
      // default.
      this.m_fElectricalRepulsion = s_fCoef * this.m_fSpringLength * this.m_fStiffness;
    }

    internal override float LocalSpringLength
    {
      set
      {
        // The stored length is 70% of the value given, and repulsion is recomputed from it; for
        // example, setting 200 stores 140 and gives repulsion 0.3 × 140 × 40 = 1680.
        this.m_fSpringLength = 0.7F * value;
        this.m_fElectricalRepulsion = s_fCoef * m_fSpringLength * this.m_fStiffness;
      }
      get
      {
        return this.m_fSpringLength;
      }
    }

    /// <summary>
    /// Increment
    /// </summary>
    public float Increment
    {
      set
      {
        if (value<=0||value>1)
          throw new System.ArgumentOutOfRangeException("Value must be in the range (0,1]");

        this.m_fIncrement = value;
      }
      get
      {
        return this.m_fIncrement;
      }
    }

    private float Relax(int index, NNode node, ArrayList connectedRegion, bool bApplyRepulsion)
    {
      float deltaX = 0.0F, deltaY = 0.0F;
      // Adding distances...
      float dX, dY, distance, force;
      float accumulatedX = 0.0F, accumulatedY = 0.0F, repulsionX = 0.0F, repulsionY = 0.0F, droplet, change = 0F;

      PointF point1 = this.m_arrLocations[index];
      PointF point2;
      NNode adjacent;
      int adjacentIndex;

      ArrayList assocNodes = node.GetAdjacentNodes();

      for (int i=0;i<assocNodes.Count;i++)
      {
        adjacent = (NNode) assocNodes[i];
        // Positions are looked up by the adjacent node's index in connectedRegion, the order in
        // which m_arrLocations was built.
        adjacentIndex = connectedRegion.IndexOf(adjacent);
        if (!object.ReferenceEquals(adjacent, node))
        {
          point2 = this.m_arrLocations[adjacentIndex];

          distance = NGeometryObject.DistanceBetweenPoints(point1,point2);
          // Coincident points get a distance of 0.1, so the divisions and the logarithm stay
          // finite.
          if (distance==0F)
            distance = s_fSmallOffset;
          force = (float) System.Math.Pow(distance,2);

          // Attraction
          dX = this.m_fStiffness * (float) System.Math.Log((distance/this.m_fSpringLength)) * ((point1.X-point2.X)/distance);
          // Attraction is stiffness × ln(distance / spring length) along the unit vector. It is
          // negative when nodes are closer than the spring length, and because the step is the
          // negated sum, the node then moves away. For example, distance 50 and length 100 give 40
          // × ln 0.5 ≈ -27.7.
          accumulatedX += dX;
          dY = this.m_fStiffness * (float) System.Math.Log((distance/this.m_fSpringLength)) * ((point1.Y-point2.Y)/distance);
          accumulatedY += dY;
        }
      }

      // Apply electrical repulsion
      if (bApplyRepulsion)
      {
        for (int i=0;i<m_nNodesCount;i++)
        {
          if (!object.ReferenceEquals((NNode) connectedRegion[i], node))
          {
            point2 = this.m_arrLocations[i];
            
            distance = NGeometryObject.DistanceBetweenPoints(point1,point2);
            if (distance==0F)
              distance = s_fSmallOffset;

            force = (float) System.Math.Pow(distance,2);

            // Dividing the offset by distance squared makes repulsion fall off as 1/distance; for
            // example, strength 1200 at 100 units gives 12.
            dX = this.m_fElectricalRepulsion * (point1.X-point2.X) / force;
            const float EPS=1.5F;
            // Components below 1.5 are dropped, so distant nodes stop pushing.
            if (System.Math.Abs(dX)<EPS)
              dX = 0;

            repulsionX += dX;
            dY = this.m_fElectricalRepulsion * (point1.Y-point2.Y) / force;
            if (System.Math.Abs(dY)<EPS)
              dY = 0;

            repulsionY += dY;
          }
        }
      }

      deltaX = accumulatedX-repulsionX;
      deltaY = accumulatedY-repulsionY;

      // A zero sum is replaced by 0.1, so the node still makes a small move.
      if (deltaX==0F)
        deltaX = s_fSmallOffset;
      if (deltaY == 0F)
        deltaY = s_fSmallOffset;

      // Out deltas
      float dDeltaX = -deltaX*m_fIncrement;
      // The step is the negated force scaled by Increment; the next lines clamp each axis to ±100.
      float dDeltaY = -deltaY*m_fIncrement;

      // Prevent jumps
      dDeltaX = (float) System.Math.Max(-s_fMaxStep ,System.Math.Min(s_fMaxStep, dDeltaX));
      dDeltaY = (float) System.Math.Max(-s_fMaxStep ,System.Math.Min(s_fMaxStep, dDeltaY));

      this.m_arrLocations[index].X += dDeltaX;
      this.m_arrLocations[index].Y += dDeltaY;

      // change starts at 0 and takes the size of each move, so moves in either direction count.
      change = (float) System.Math.Max(change, System.Math.Abs(dDeltaX));
      change = (float) System.Math.Max(change, System.Math.Abs(dDeltaY));

      return change;
    }

    internal override void SymmetricalLayout(ArrayList connectedRegion, ArrayList positions)
    {
      this.m_nNodesCount = connectedRegion.Count;
      if (this.m_nNodesCount>1)
      {
        this.m_arrLocations = (PointF[]) positions.ToArray(typeof(PointF));

        // maxi starts above the 0.5 threshold so the first pass always runs.
        float maxi=10;

        int iteration = 0;
        NNode current;
        // Phase one uses springs only.
        while (iteration<m_nMaxIteration && maxi>0.5)
        {
          maxi = 0;
          for (int i=0;i<m_nNodesCount;i++)
          {
            current = (NNode) connectedRegion[i];
            maxi = (float) System.Math.Max(maxi, Relax(i, current, connectedRegion, false));
          }
          iteration ++;
        }

        // Phase two resets the counter and threshold and adds repulsion between every pair of
        // nodes.
        maxi = 10;
        iteration = 0;
        while (iteration<m_nMaxIteration && maxi>0.5)
        {
          maxi = 0;
          for (int i=0;i<m_nNodesCount;i++)
          {
            current = (NNode) connectedRegion[i];
            maxi = (float) System.Math.Max(maxi, Relax(i, current, connectedRegion, true));
          }
          iteration ++;
        }
        // positions is refilled in place so the caller's list carries the new locations; with
        // fewer than two nodes it is left untouched.
        positions.Clear();
        positions.AddRange(this.m_arrLocations);
      }
    }

  }
}
