/*
 * Keeps one point tracker for each selected connector. Obsolete trackers are removed and their
 * bounds invalidated, then missing ones are built for newly selected connectors.
 */
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;

namespace ZenlaRen.Diagram.Trackers
{
	internal class NConnectorTrackerCollection : NTrackerCollection
	{
		//the constructor
		public NConnectorTrackerCollection() 
		{
			//empty constructor
		}
    
		public override void DeleteObsoleteTrackers() 
		{
			NTrackerBase curTracker;
			NVisualObject curTarget;

			// Walks backward so that RemoveAt does not shift the indices still to be visited.
			for (int i = Count - 1; i >= 0; i--) 
			{
				curTracker = (NTrackerBase) m_Document.m_arrConnectorTrackers[i];
				curTarget = (NVisualObject) curTracker.Target;

				if (!curTarget.m_bSelected) 
				{
					// Bounds are taken while the tracker is still attached, so the area it covered
					// repaints.
					m_Manager.AccumulateInvalidRect(curTracker.GetTrackerBounds());
					curTarget.SetTracker(null);
					this.RemoveAt(i);
				}
			}
		}

		public override void CreateMissingTrackers() 
		{
			foreach (NConnector curConnector in m_Document.m_Selection.GetSelected(VisualObjectMask.Connector)) 
			{
				// Connectors that already have a tracker are skipped, so a connector never gets a
				// second one.
				if (curConnector.GetTracker() == null) 
				{
					NPointTracker pointTracker;
					
					pointTracker = new NPointTracker(m_Manager);
					// Target is set before UpdateFromTarget, which reads the point positions from
					// it.
					pointTracker.Target = curConnector;
					pointTracker.UpdateFromTarget();
					
					curConnector.SetTracker(pointTracker);
					this.Add(pointTracker);
					
					// The tracker is flagged as initialized only after it is built, registered and
					// linked to its connector.
					pointTracker.m_bInitialized = true;
					m_Manager.AccumulateInvalidRect(pointTracker.GetTrackerBounds());
				}
			}
		}
	}
}
