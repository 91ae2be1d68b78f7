/*
 * Keeps one multi-point tracker for each selected link. Trackers whose link is no longer selected
 * are removed and their bounds invalidated. Selected links that have no tracker get one.
 */
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;

namespace ZenlaRen.Diagram.Trackers
{
	internal class NLinkTrackerCollection : NTrackerCollection
	{
		//the constructor
		public NLinkTrackerCollection() 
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
				curTracker = (NTrackerBase) m_Document.m_arrLinkTrackers[i];
				curTarget = (NVisualObject) curTracker.Target;

				if (!curTarget.m_bSelected) 
				{
					curTarget.SetTracker(null);
					this.RemoveAt(i);

					// The removed tracker is still held in curTracker, so its bounds can be
					// invalidated after removal.
					m_Manager.AccumulateInvalidRect(curTracker.GetTrackerBounds());
				}
			}
		}

		public override void CreateMissingTrackers() 
		{
			foreach (NLink curLink in m_Document.m_Selection.GetSelected(VisualObjectMask.Link)) 
			{
				if (curLink.GetTracker() == null) 
				{
					NMultiPointTracker mpTracker;
					
					mpTracker = new NMultiPointTracker(m_Manager);
					// Target is set before UpdateFromTarget so that the grippers are built from
					// the link's points.
					mpTracker.Target = curLink;
					mpTracker.UpdateFromTarget();
					
					curLink.SetTracker(mpTracker);
					this.Add(mpTracker);
					
					// The tracker is flagged as initialized only after it is built and registered.
					mpTracker.m_bInitialized = true;
					m_Manager.AccumulateInvalidRect(mpTracker.GetTrackerBounds());
				}
			}
		}
	}
}
