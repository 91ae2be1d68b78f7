/*
 * Places the nodes of one connected region by lowering a spring energy in the Kamada-Kawai manner.
 * SymmetricalLayout copies the given positions into m_arrLocations. Initialization then finds hop
 * distances by breadth-first search, turns them into ideal lengths and spring strengths, and
 * computes each node's energy gradient. The main loop pulls apart coincident nodes, picks the node
 * with the largest gradient and applies Newton steps to that node alone, and UpdateDeltas patches
 * every other node's gradient after each step. The partial-derivative fields and m_fOldX/m_fOldY
 * are scratch state passed between these methods, so the calls must stay in this order.
 */
namespace ZenlaRen.Diagram.Format
{
    using System;
    using System.Drawing;
    using System.Collections;

    public class NKamadaKawaiForceDirectedLayout : NForceDirectedBase
    {
        #region Private Member Variables

        /// <summary>
        /// Hop counts between node pairs, indexed by position in the region and kept symmetric: 0
        /// on the diagonal, Int32.MaxValue for pairs the search did not reach.
        /// </summary>
        private long[][] m_arrDistances;

        /// <summary>
        /// Spring strength per pair: m_fKo squared over the squared hop count, or 0 for unreached
        /// pairs so that they add nothing to any gradient.
        /// </summary>
        private float[][] m_arrK;

        /// <summary>
        /// Sum of the hop counts over all pairs i&lt;j, divided by the node count; only its square
        /// reaches m_arrK.
        /// </summary>
        private float m_fKo = 0;

        // 需要维护的i、k矩阵
        private float[][] m_arrLenghts;

        // 求误差
        private float m_fEpsilon;

        // 平衡距离
        private float[] m_arrDelta;

        /// <summary>
        /// X and Y components of each node's energy gradient; m_arrDelta holds their length.
        /// </summary>
        private float[] m_arrDeltaX;

        private float[] m_arrDeltaY;

        // 辅助变量
        private float m_fOldX;

        /// <summary>
        /// m_fOldX and m_fOldY hold the moved node's position from before its latest Newton step;
        /// UpdateDeltas reads it to take that node's old pull off the others.
        /// </summary>
        private float m_fOldY;

        private float[] m_arrEHy = null;

        // 计算偏导
        private float m_fPartialX;

        /// <summary>
        /// The gradient (m_fPartialX, m_fPartialY) and the second derivatives at one node, written
        /// by FindPartialXAndY or FindPartials and read right away by their callers.
        /// </summary>
        private float m_fPartialY;

        private float m_fPartialXX;

        private float m_fPartialXY;

        private float m_fPartialYY;


        /// <summary>
        /// 存放节点中心坐标
        /// </summary>
        private PointF[] m_arrLocations;

        /// <summary>
        /// Cap on the Newton steps the chosen node gets in one round of the main loop.
        /// </summary>
        private static readonly int s_nMaxTimesRepositioned = 10;

        private static readonly int s_nHySize = 10;
        #endregion

        #region Constructors And Destructor

        public NKamadaKawaiForceDirectedLayout()
        {
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// 重新计算节点到边界，和边界到边界的最大距离
        /// </summary>
        /// <param name="connectedRegion"></param>
        private void FindDistances(ArrayList connectedRegion)
        {
            NNode node;
            int i, j, u, w, t, v, z;
            bool[] b_u;

            // The queue holds pairs: a node index followed by the index it was reached from.
            Queue queue = new Queue();
            b_u = new bool[m_nNodesCount];

            m_arrDistances = new long[m_nNodesCount][];
            for (int k = 0; k < m_nNodesCount; k++)
            {
                m_arrDistances[k] = new long[m_nNodesCount];
            }

            // 最初节点都为不可到达的
            for (u = 0; u < m_nNodesCount; u++)
            {
                // Zeroes the whole matrix; an off-diagonal 0 means unreached until the final pass.
                for (w = u; w < m_nNodesCount; w++)
                {
                    m_arrDistances[u][u] = 0;
                    m_arrDistances[u][w] = 0;
                    m_arrDistances[w][u] = 0;
                }
            }

            // Runs one breadth-first search per source node t.
            for (u = 0; u < m_nNodesCount; u++)
            {
                t = u;
                node = (NNode)connectedRegion[t];

                // 将节点默认是没有被访问的
                for (i = 0; i < m_nNodesCount; i++)
                {
                    b_u[i] = false;
                }
                // The source counts as visited, so no path leads back to it.
                b_u[t] = true;
                queue.Clear();

                // Neighbours of the source are queued with the source as predecessor, so each gets
                // 0 + 1.
                ArrayList array = node.GetAdjacentNodes();
                for (i = 0; i < array.Count; i++)
                {
                    NNode adjNode = (NNode)array[i];
                    // Maps the neighbour to its matrix row by its position in connectedRegion.
                    j = connectedRegion.IndexOf(adjNode);
                    queue.Enqueue(j);
                    queue.Enqueue(t);

                    // t->j,表示j并且该节点被访问
                    b_u[j] = true;
                }

                // Each dequeue handles one node; the search stops after m_nMaxIteration nodes, and
                // any node not yet handled stays unreached.
                for (int linkCount = 0; queue.Count != 0 && linkCount < m_nMaxIteration; linkCount++)
                {
                    // Example for the path A-B-C with source A: B comes out with predecessor A and
                    // gets 0 + 1 = 1, then C with predecessor B gets m_arrDistances[B][A] + 1 = 2.
                    v = (int)queue.Dequeue();
                    w = (int)queue.Dequeue();

                    NNode node2 = (NNode)connectedRegion[v];

                    // v到u节点的距离=从v到w节点的距离+1
                    m_arrDistances[t][v] = m_arrDistances[w][t] + 1;
                    // The mirror entry lets a later node read m_arrDistances[w][t] when w is its
                    // predecessor.
                    m_arrDistances[v][t] = m_arrDistances[t][v];

                    array = node2.GetAdjacentNodes();
                    for (i = 0; i < array.Count; i++)
                    {
                        NNode n = (NNode)array[i];

                        z = connectedRegion.IndexOf(n);
                        // Marking on enqueue keeps a node from being queued twice for one source.
                        if (!b_u[z])
                        {
                            queue.Enqueue(z);
                            queue.Enqueue(v);
                            b_u[z] = true;
                        }
                    }
                }
            }

            // Pairs still at 0 were never reached and become Int32.MaxValue, so that FindIandK can
            // tell them apart.
            for (u = 0; u < m_nNodesCount; u++)
            {
                for (w = u + 1; w < m_nNodesCount; w++)
                {
                    if (m_arrDistances[u][w] == 0)
                    {
                        m_arrDistances[u][w] = Int32.MaxValue;
                        m_arrDistances[w][u] = Int32.MaxValue;
                    }
                }
            }
        }

        /// <summary>
        /// 初始化矩阵I、K
        /// </summary>
        /// <param name="connectedRegion"></param>
        private void FindIandK(ArrayList connectedRegion)
        {
            // Reset, because the sum below adds into it.
            m_fKo = 0;
            m_arrLenghts = new float[m_nNodesCount][];
            m_arrK = new float[m_nNodesCount][];

            long max;
            int i, j;
            for (int k = 0; k < m_nNodesCount; k++)
            {
                m_arrLenghts[k] = new float[m_nNodesCount];
                m_arrK[k] = new float[m_nNodesCount];
            }

            max = m_arrDistances[0][0];
            for (i = 0; i < m_nNodesCount; i++)
            {
                for (j = i + 1; j < m_nNodesCount; j++)
                {
                    if (max < m_arrDistances[i][j] && m_arrDistances[i][j] < Int32.MaxValue)
                    {
                        max = m_arrDistances[i][j];
                    }
                    m_fKo = m_fKo + m_arrDistances[i][j];
                }
            }
            // Example: the path A-B-C has pair distances 1, 2 and 1, so m_fKo = 4 / 3.
            m_fKo = m_fKo / m_nNodesCount;

            for (i = 0; i < m_nNodesCount; i++)
            {
                for (j = i + 1; j < m_nNodesCount; j++)
                {
                    // 计算m_arrDistances矩阵
                    m_arrLenghts[i][j] = m_fSpringLength * m_arrDistances[i][j];
                    // Ideal length grows with hop count: with a spring length of 60, a pair two
                    // hops apart aims for 120.
                    m_arrLenghts[j][i] = m_arrLenghts[i][j];

                    // 计算k矩阵
                    if (m_arrDistances[i][j] < Int32.MaxValue)
                    {
                        // Example with m_fKo = 4/3 and a distance of 2: (16/9) / 4 ≈ 0.44, so
                        // pairs farther apart get weaker springs.
                        float f = m_arrDistances[i][j] * m_arrDistances[i][j];
                        m_arrK[i][j] = m_fKo * m_fKo / f;
                    }
                    else
                    {
                        // A zero strength cancels the pair's Int32.MaxValue-based length in every
                        // gradient term.
                        m_arrK[i][j] = 0;
                    }
                    m_arrK[j][i] = m_arrK[i][j];
                }
            }
        }

        /// <summary>
        /// 计算偏导
        /// </summary>
        /// <param name="index"></param>
        /// <param name="connectedRegion"></param>
        private void FindPartialXAndY(int index, ArrayList connectedRegion)
        {
            int m = index;
            m_fPartialX = 0;
            m_fPartialY = 0;

            // Adds each other node's pull: its strength times the gap minus the ideal length along
            // that direction, which gives the energy gradient at index.
            for (int i = 0; i < m_nNodesCount; i++)
            {
                if (index != i)
                {
                    float x = m_arrLocations[index].X - m_arrLocations[i].X;
                    float y = m_arrLocations[index].Y - m_arrLocations[i].Y;
                    float c;
                    float distance = (x * x) + (y * y);
                    // Nodes on the same spot get a distance of 1 so the divisions stay finite; x
                    // and y are then 0, so the pair adds nothing.
                    if (distance == 0.0)
                    {
                        distance = 1;
                    }

                    c = (float)Math.Sqrt(distance);

                    m_fPartialX = m_fPartialX + m_arrK[m][i] * (x - (m_arrLenghts[m][i] * x / c));
                    m_fPartialY = m_fPartialY + m_arrK[m][i] * (y - (m_arrLenghts[m][i] * y / c));
                }
            }
        }

        /// <summary>
        /// 找到偏导的值.返回 diff^2
        /// </summary>
        /// <param name="index"></param>
        /// <param name="connectedRegion"></param>
        private float FindDelta2(int index, ArrayList connectedRegion)
        {
            // Stores the components so that UpdateDeltas can adjust them later. Example: partials
            // of 3 and 4 return 25, and callers take the square root, 5.
            FindPartialXAndY(index, connectedRegion);
            m_arrDeltaX[index] = m_fPartialX;
            m_arrDeltaY[index] = m_fPartialY;
            return (m_fPartialX) * (m_fPartialX) + (m_fPartialY) * (m_fPartialY);
        }

        /// <summary>
        /// 计算位置
        /// </summary>
        /// <param name="connectedRegion"></param>
        private void CheckPositions(ArrayList connectedRegion)
        {
            float fTemp;
            int i, j;
            bool flag = false;

            // 必须比较完整个矩阵！
            for (int numPositionsChecked = 0; !flag && numPositionsChecked < m_nMaxIteration; numPositionsChecked++)
            {
                // Assume this pass is clean; any coincident pair clears the flag and forces
                // another pass, up to m_nMaxIteration passes.
                flag = true;

                for (i = 0; i < m_nNodesCount; i++)
                {
                    for (j = i + 1; j < m_nNodesCount; j++)
                    {
                        // Only exact equality counts, and only node j of the pair is shifted.
                        if (m_arrLocations[i].X == m_arrLocations[j].X && m_arrLocations[i].Y == m_arrLocations[j].Y)
                        {
                            // 求随机数
                            fTemp = (float)(1.4 * m_Random.NextDouble() - 1.0) * m_arrLenghts[i][j];
                            // 横坐标随机
                            m_arrLocations[j].X += fTemp;
                            // 1.4 * NextDouble() - 1.0 lies in [-1.0, 0.4), so each coordinate
                            // shifts by up to one ideal length, more often toward lower values.
                            fTemp = (float)(1.4 * m_Random.NextDouble() - 1.0) * m_arrLenghts[i][j];
                            // 纵坐标随机
                            m_arrLocations[j].Y += fTemp;
                            flag = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 求偏导,deta p,dx^2,dy^2,dxdy
        /// </summary>
        /// <param name="index"></param>
        /// <param name="connectedRegion"></param>
        private void FindPartials(int index, ArrayList connectedRegion)
        {
            int m = index;
            m_fPartialX = 0;
            m_fPartialY = 0;

            m_fPartialXX = 0;
            m_fPartialXY = 0;
            m_fPartialYY = 0;

            // Besides the gradient, this adds up the Hessian entries; c * distance is the cube of
            // the separation.
            for (int i = 0; i < m_nNodesCount; i++)
            {
                if (index != i)
                {
                    float x = m_arrLocations[index].X - m_arrLocations[i].X;
                    float y = m_arrLocations[index].Y - m_arrLocations[i].Y;
                    float c;
                    float distance = (x * x) + (y * y);
                    if (distance == 0)
                    {
                        distance = 1;
                    }

                    c = (float)Math.Sqrt(distance);

                    m_fPartialX = m_fPartialX + m_arrK[m][i] * (x - (m_arrLenghts[m][i] * x / c));
                    m_fPartialY = m_fPartialY + m_arrK[m][i] * (y - (m_arrLenghts[m][i] * y / c));

                    // The second X derivative uses y squared and the second Y derivative uses x
                    // squared, since differentiating x/c by x gives y²/c³.
                    m_fPartialXX = m_fPartialXX + m_arrK[m][i] * (1 - (m_arrLenghts[m][i] * y * y) / (c * distance));
                    m_fPartialXY = m_fPartialXY + m_arrK[m][i] * ((m_arrLenghts[m][i] * x * y) / (c * distance));
                    m_fPartialYY = m_fPartialYY + m_arrK[m][i] * (1 - (m_arrLenghts[m][i] * x * x) / (c * distance));
                }
            }
        }

        /// <summary>
        /// 移动节点到新的位置
        /// </summary>
        /// <param name="index"></param>
        /// <param name="connectedRegion"></param>
        private void MoveToNewPosition2(int index, ArrayList connectedRegion)
        {
            int m = index;
            FindPartials(m, connectedRegion);
            // Solves Hxx·dx + Hxy·dy = -Px and Hxy·dx + Hyy·dy = -Py, first for dy, then for dx by
            // back-substitution. Example: Hxx = Hyy = 2, Hxy = 0, Px = 4, Py = -2 give dy = 4 / 4
            // = 1 and dx = -4 / 2 = -2.
            float dy = (m_fPartialXY * m_fPartialX - m_fPartialY * m_fPartialXX) / (m_fPartialXX * m_fPartialYY - m_fPartialXY * m_fPartialXY);
            float dx = ((0 - m_fPartialX) - m_fPartialXY * dy) / m_fPartialXX;
            m_arrLocations[index].X += dx;
            m_arrLocations[index].Y += dy;
        }

        /// <summary>
        /// 更新 delta数组
        /// </summary>
        /// <param name="mvi"></param>
        /// <param name="connectedRegion"></param>
        private void UpdateDeltas(int mvi, ArrayList connectedRegion)
        {
            // Must run right after MoveToNewPosition2, while m_fOldX/m_fOldY still hold mvi's
            // earlier position and m_arrDeltaX/Y still match the layout from before the move.
            float fOldDistance;
            float fDistance;

            // The moved node's gradient is recomputed in full, since every term of it changed.
            m_arrDelta[mvi] = (float)Math.Sqrt(FindDelta2(mvi, connectedRegion));

            // 优化性能
            for (int m = 0; m < m_nNodesCount; m++)
            {
                if (m != mvi)
                {
                    // For each other node only its term with mvi changed, so the old term,
                    // measured from m_fOldX/m_fOldY, is subtracted and the new one added, with no
                    // full re-sum. fOldDistance and fDistance are the x and y gaps to mvi's old
                    // spot.
                    fOldDistance = m_arrLocations[m].X - m_fOldX;
                    fDistance = m_arrLocations[m].Y - m_fOldY;

                    float dTempX = m_arrLocations[m].X - m_arrLocations[mvi].X;
                    float dTempY = m_arrLocations[m].Y - m_arrLocations[mvi].Y;

                    float c1_old = (float)Math.Sqrt(fOldDistance * fOldDistance + fDistance * fDistance);
                    float c2_old = (float)Math.Sqrt(dTempX * dTempX + dTempY * dTempY);

                    // Zero gaps become 1 as in FindPartials; the term is 0 either way, because its
                    // gap components are 0.
                    if (c1_old == 0)
                    {
                        c1_old = 1;
                    }

                    if (c2_old == 0)
                    {
                        c2_old = 1;
                    }

                    m_arrDeltaY[m] = m_arrDeltaY[m] - m_arrK[m][mvi] * (fDistance - m_arrLenghts[m][mvi] * fDistance / c1_old) +
                        m_arrK[m][mvi] * (dTempY - m_arrLenghts[m][mvi] * dTempY / c2_old);

                    m_arrDeltaX[m] = m_arrDeltaX[m] - m_arrK[m][mvi] * (fOldDistance - m_arrLenghts[m][mvi] * fOldDistance / c1_old) +
                        m_arrK[m][mvi] * (dTempX - m_arrLenghts[m][mvi] * dTempX / c2_old);
                    m_arrDelta[m] = (float)Math.Sqrt(m_arrDeltaX[m] * m_arrDeltaX[m] + m_arrDeltaY[m] * m_arrDeltaY[m]);
                }
            }
        }

        // 初始化
        private void Initialization(ArrayList connectedRegion)
        {
            NGraphLogic logic = new NGraphLogic();
            ArrayList linkArray = logic.GetLinksFromNodes(connectedRegion);
            int nLinksCount = linkArray.Count;

            // The stop threshold grows with graph size: 4 nodes and 3 links give 50 * 7 = 350.
            m_fEpsilon = 50 * (m_nNodesCount + nLinksCount);

            // Hop distances must exist before FindIandK derives lengths and strengths from them.
            FindDistances(connectedRegion);
            FindIandK(connectedRegion);


            m_arrDelta = new float[m_nNodesCount];
            m_arrDeltaX = new float[m_nNodesCount];
            m_arrDeltaY = new float[m_nNodesCount];
            m_arrEHy = new float[s_nHySize];

            // m_arrLocations must already be set, since each node's starting gradient is read from
            // it.
            for (int i = 0; i < m_nNodesCount; i++)
            {
                m_arrDelta[i] = (float)Math.Sqrt(FindDelta2(i, connectedRegion));
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The setter stores 1.5 times the value and the getter returns the stored value, so
        /// setting 40 reads back 60; FindIandK multiplies hop counts by this stored value.
        /// </summary>
        internal override float LocalSpringLength
        {
            get
            {
                return m_fSpringLength;
            }
            set
            {
                // 边太长，就会在画布中挤不下，导致显示效果不好
                m_fSpringLength = value * 1.5f;
            }
        }

        /// <summary>
        /// 根据节点格式化布局
        /// </summary>
        /// <param name="connectedRegion"></param>
        /// <param name="positions"></param>
        internal override void SymmetricalLayout(ArrayList connectedRegion, ArrayList positions)
        {
            // positions must hold PointF values in the same order as connectedRegion, since shared
            // indices pair them up. With one node or none, nothing moves and positions is left as
            // given.
            m_nNodesCount = connectedRegion.Count;
            if (m_nNodesCount > 1)
            {
                float largestDelta;
                int mvi, i;
                
                float timesRepositioned;

                m_arrLocations = (PointF[])positions.ToArray(typeof(PointF));

                // 初始化，计算I,K矩阵
                Initialization(connectedRegion);

                // 求最大的delta
                for (int numIterations = 0; numIterations < m_nMaxIteration; numIterations++)
                {
                    // 做有一个节点在同一个位置
                    CheckPositions(connectedRegion);

                    // 求最大的deta
                    largestDelta = m_arrDelta[0];
                    // Ties keep the lowest index, because only a strictly larger delta replaces
                    // the current pick.
                    mvi = 0;

                    for (i = 1; i < m_nNodesCount; i++)
                    {
                        if (m_arrDelta[i] > largestDelta)
                        {
                            mvi = i;
                            largestDelta = m_arrDelta[i];
                        }
                    }

                    NNode nodeMin = (NNode)connectedRegion[mvi];
                    // Once even the largest gradient is below m_fEpsilon the layout counts as
                    // settled and the loop ends early; otherwise it runs m_nMaxIteration rounds.
                    if (m_arrDelta[mvi] < m_fEpsilon)
                    {
                        break;
                    }

                    // reposition vertex mvi
                    timesRepositioned = 0;


                    int nTemp = 0;

                    // Newton steps go to this one node until its gradient drops to m_fEpsilon or
                    // below, or ten steps are made; a later round may pick another node.
                    while (m_arrDelta[mvi] > m_fEpsilon && timesRepositioned < s_nMaxTimesRepositioned)
                    {
                        // 最初坐标xm,ym
                        m_fOldX = m_arrLocations[mvi].X;
                        // The old position must be saved before the move, because UpdateDeltas
                        // removes the pull measured from there.
                        m_fOldY = m_arrLocations[mvi].Y;

                        MoveToNewPosition2(mvi, connectedRegion);

                        // 移动后再更新delta，更新的是所有的
                        UpdateDeltas(mvi, connectedRegion);

                        // 循环变量
                        timesRepositioned++;
                        nTemp++;
                    }
                }

                // The results replace the contents of positions, in region order.
                positions.Clear();
                positions.AddRange(m_arrLocations);
            }
        }

        #endregion
    }
}
