using System;
using System.Windows.Forms;
using ZenlaRen;
using ZenlaRen.Utility;

namespace ZenlaRen.History
{
	/// <summary>
	/// History operation for save a copy of an object, and restore / save when undo / undo it
	/// </summary>
	internal class NStateChangeHistoryOperation : NHistoryOperation
	{
		/// <summary>
		/// Target ID
		/// </summary>
		public Guid m_ID;

		/// <summary>
		/// Target Type
		/// </summary>
		public Type m_Type;

		/// <summary>
		/// Target State copy
		/// </summary>
		public object m_State;

		/// <summary>
		/// Constructor to save a copy of target
		/// </summary>
		/// <param name="target">changing target</param>
		public NStateChangeHistoryOperation (INHistoryTarget target)
		{
			// The state is captured now, and the first Undo writes it back, so this operation must
			// be built before the target is edited.
			m_ID = target.GetGUID ();
			m_Type = target.GetType ();
			m_State = GetTargetState (target);
		}

		#region Operator methods
		/// <summary>
		/// Get represent string
		/// </summary>
		/// <returns>represent string</returns>
		public override string ToString ()
		{
			return NHistory.s_sStateTarget + m_Type.ToString ();
		}

		/// <summary>
		/// Undo saved state
		/// </summary>
		/// <param name="context">operation context</param>
		public override void Undo (NHistoryOperationContext context)
		{
			// Undo and Redo share Execute because it swaps the stored and live states; each call
			// flips between the two.
			Execute (context);
		}

		/// <summary>
		/// Redo saved state
		/// </summary>
		/// <param name="context">operation context</param>
		public override void Redo (NHistoryOperationContext context)
		{
			Execute (context);
		}

		/// <summary>
		/// Build a tree node to represent this operation
		/// </summary>
		/// <param name="parent">parent node to build</param>
		/// <param name="context">History operation context</param>
		public override void ToTreeNode(TreeNode parent, NHistoryOperationContext context)
		{
			TreeNode nodeThis = new TreeNode (NHistory.s_sStateTarget + m_Type.ToString () + NHistory.s_sTargerID + m_ID.ToString ());
			context.UpdateNode (nodeThis);
			parent.Nodes.Add (nodeThis);
		}
		#endregion

		#region Internal methods
		/// <summary>
		/// Execute this operation, save old state of target, and restore target state as saved.
		/// </summary>
		/// <param name="context">operation context</param>
		internal void Execute (NHistoryOperationContext context)
		{
			// The target is looked up by type and ID on every call instead of being kept from the
			// constructor.
			INHistoryTarget target = context.m_objectPool.ResolveTarget (m_Type, m_ID);
			// The current state must be read before the saved one is written over it, so the next
			// call can restore it.
			object tempState = GetTargetState (target);
			SetTargetState (target, m_State);
			m_State = tempState;
			if (context.m_bUpdateTarget)
				target.OnStateChange ();
		}

		/// <summary>
		/// Set target state as state specified
		/// </summary>
		/// <param name="target">changing target</param>
		/// <param name="state">object to provide target state</param>
		internal void SetTargetState (INHistoryTarget target, object state)
		{
			NReflectorReplicator replicator = new NReflectorReplicator ();
			// Fields are copied into the existing instance, so the object resolved from the pool
			// keeps its identity.
			replicator.CopyFields (state, target);
		}

		/// <summary>
		/// Get changing target state
		/// </summary>
		/// <param name="target">changing target</param>
		/// <returns>state object for target</returns>
		internal object GetTargetState (INHistoryTarget target)
		{
			// Only ICloneable targets get a separate snapshot; otherwise the live object itself is
			// kept as the state.
			if (target is ICloneable)
				return ((ICloneable)target).Clone ();
			else
				return target;
		}
		#endregion
	}
}
