/*
 * Applies one change to many line links as a single undo step, with screen refresh locked for the
 * duration. Each method takes the document from the first link, so all links are expected to share
 * it, and returns at once on an empty list. Items are cast to NLineLink inside the loop.
 */
using System.Collections;

namespace ZenlaRen.Diagram.Format
{
	/// <summary>
	/// This module executes number of commands trying not to overdo the refresh work.
	/// </summary>
	internal class NBatchLinkFormatter
	{
		public NBatchLinkFormatter()
		{
		}


		public void ChangeLinksStyles( ArrayList links, LineLinkStyle style, bool reroute )
		{
			if ( links.Count == 0 )
			{
				return;
			}

			NDocument m_Document = ((NLink) (links[0])).m_Document;

			// Locking before the loop and unlocking after EndBatch holds back refreshes while the
			// batch runs.
			m_Document.m_Manager.LockRefresh = true;

			m_Document.m_History.StartBatch( NDocumentHistory.s_sLinksStyle );

			foreach ( NLineLink link in links )
			{
				link.Style = style;

				// With reroute false, each link keeps its existing path and only its style
				// changes.
				if ( reroute )
				{
					link.Reroute();
				}
			}

			m_Document.m_History.EndBatch();

			m_Document.m_Manager.LockRefresh = false;
		}

		public void ChangeConnectorsStyles( ArrayList links, ConnectorStyle newFromConnectorStyle, ConnectorStyle newToConnectorStyle )
		{
			if ( links.Count == 0 )
			{
				return;
			}

			NDocument m_Document = ((NLink) (links[0])).m_Document;

			m_Document.m_Manager.LockRefresh = true;

			m_Document.m_History.StartBatch( NDocumentHistory.s_sConnsStyle );

			foreach ( NLineLink link in links )
			{
				link.GetFromConnector().Style = newFromConnectorStyle;
				link.GetToConnector().Style = newToConnectorStyle;
			}

			m_Document.m_History.EndBatch();

			m_Document.m_Manager.LockRefresh = false;
		}

		public void RerouteLinks( ArrayList links )
		{
			if ( links.Count == 0 )
			{
				return;
			}

			NDocument m_Document = ((NLink) (links[0])).m_Document;

			m_Document.m_Manager.LockRefresh = true;

			m_Document.m_History.StartBatch( NDocumentHistory.s_sRerouteLinks );

			foreach ( NLineLink link in links )
			{
				link.Reroute();
			}

			m_Document.m_History.EndBatch();

			m_Document.m_Manager.LockRefresh = false;
		}
	}
}
