using System;
using System.Collections;
using ZenlaRen.Standard;

namespace ZenlaRen.Diagram.Format
{
	/// <summary>
	/// 图相关的业务逻辑对象。
	/// </summary>
	public class NGraphLogic
	{
		/// <summary>
		/// 初始化 ZenlaRen.Diagram.Format.NGraphLogic 类的新实例。
		/// </summary>
		public NGraphLogic()
		{
		}

		/// <summary>
		/// 获取图中的连通区。
		/// </summary>
		/// <param name="nodes">图中的节点。</param>
		/// <returns>图中的各个连通区。</returns>
		public ArrayList GetConnectedRegions(ArrayList nodes)
		{
			ArrayList backNodes = new ArrayList();
			backNodes.AddRange(nodes);
			ArrayList pCon;
			ArrayList buff = new ArrayList();
			while(backNodes.Count!=0)
			{
				pCon=((NNode)backNodes[0]).GetConnectedRegion();	// take all vertexes in each block.
				buff.Add(pCon);		// add one block into the result.
				foreach(NNode node in pCon)
					if(backNodes.Contains(node))
						backNodes.Remove(node);
			}
			return buff;
		}

		/// <summary>
		/// 获取各连线的目标节点的列表（各连线中的 ToConnector 连接点所属的各节点多。）。
		/// </summary>
		/// <param name="links">待处理的连线列表。</param>
		/// <returns>连线的目标节点的列表（各连线中的 ToConnector 连接点所属的各节点。）。</returns>
		public ArrayList GetLinksDestinationNodes(ArrayList links)
		{
			ArrayList linksPoints = new ArrayList();
			foreach (NLink link in links)
			{
				NNode node = link.GetToConnector().GetNode();
				if (node == null)
					continue;
				linksPoints.Add(node);
			}
			return linksPoints;
		}

		/// <summary>
		/// 获取各连线的源节点的列表（各连线中的 FromConnector 连接点所属的各节点多。）。
		/// </summary>
		/// <param name="links">待处理的连线列表。</param>
		/// <returns>连线的源节点的列表（各连线中的 FromConnector 连接点所属的各节点。）。</returns>
		public ArrayList GetLinksOriginNodes(ArrayList links)
		{
			ArrayList linksPoints = new ArrayList();
			foreach (NLink link in links)
			{
				NNode node = link.GetFromConnector().GetNode();
				if (node == null)
					continue;
				linksPoints.Add(node);
			}
			return linksPoints;
		}

		/// <summary>
		/// 获取各节点的相关联的线的集合。
		/// </summary>
		/// <param name="nodes">待处理的节点列表。</param>
		/// <returns>各节点的相关联的线的集合。</returns>
		public ArrayList GetLinksFromNodes(ArrayList nodes)
		{
			ArrayList links = new ArrayList();
			foreach (NNode node in nodes)
			{
				foreach (NLink link in node.GetLinks())
				{
					if (links.Contains(link))
						continue;
					links.Add(link);
				}
			}
			return links;
		}
	}
}
