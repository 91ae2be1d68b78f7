/*
 * Stack of history operations kept in an ArrayList, with the end of the list as the top, so index
 * 0 is the oldest entry.
 */
using System;
using System.Collections;

namespace ZenlaRen.History
{
/// <summary>
/// Undo and Redo operations are arranged into stacks
/// </summary>
public class NHistoryOperationStack : ArrayList
{
	internal NHistoryOperationStack()
	{
	}

	public string GetOperationDescription( int index )
	{
		if( index < 0 || index >= this.Count )
			throw new ArgumentException( "The specified value is not a valid index", "index" );

		NHistoryOperation op = (NHistoryOperation)this[index];
		return op.GetDescription();
	}

	internal bool IsEmpty()
	{
		return Count == 0;
	}

	internal NHistoryOperation GetLast()
	{
		// GetLast and Pop on an empty stack throw ArgumentOutOfRangeException from the indexer.
		return (NHistoryOperation)this[Count-1];
	}

	internal void Push( NHistoryOperation op )
	{
		Add(op);
	}

	internal NHistoryOperation Pop()
	{
		NHistoryOperation op = (NHistoryOperation)this[Count-1];
		RemoveAt(Count-1);
		return op;
	}

	internal void EnforceDepth( int nDepth )
	{
		if( nDepth >= Count )
			return;

		int nDifference = Count - nDepth;
		// Entries are dropped from the front, where the oldest ones are. Example: with Count 5 and
		// nDepth 3, two removals at index 0 leave the three newest.
		for( int i = 0; i < nDifference; i++ )
		{
			RemoveAt(0);
		}
	}
}
}
