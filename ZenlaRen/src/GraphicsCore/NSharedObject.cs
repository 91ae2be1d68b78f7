using System;
using System.ComponentModel;
using System.Collections;

namespace ZenlaRen.GraphicsCore
{
	#region NSharedObject
	/// <summary>
	/// Base class for shared objects, such as Font or Brush objects.
	/// </summary>
	/// <exclude/>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class NSharedObject : IDisposable
	{
		/// <summary>
		/// Indicates whether the object was used since the last cleanup.
		/// </summary>
		public bool m_bUsedInRender;

		/// <summary>
		/// Constructor.
		/// </summary>
		public NSharedObject()
		{
			// Objects start as unused; AddObject and the lookups set the flag when the object is
			// handed out.
			m_bUsedInRender = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		public virtual void Dispose()
		{
		}

		/// <summary>
		/// Gets the contained object.
		/// </summary>
		/// <returns>The contained object.</returns>
		public virtual object GetObject()
		{
			return null;
		}

		/// <summary>
		/// Clear all resources, that are associated to the current device.
		/// </summary>
		public virtual void ClearDeviceSpecificResources()
		{
		}

		/// <summary>
		/// Create all device specific resources.
		/// </summary>
		public virtual void CreateDeviceSpecificResources()
		{
		}

		/// <summary>
		/// Used to query the object if it is compatible with the current device.
		/// </summary>
		/// <returns></returns>
		public virtual bool IsObjectCompatibleWithDevice()
		{
			return true;
		}
	}
	#endregion
	
	#region NSharedObjectCollection
	/// <summary>
	/// Holds a collection of NSharedObject objects.
	/// </summary>
	/// <exclude/>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NSharedObjectCollection : IDisposable
	{
		/// <summary>
		/// The three lists must always hold the same entries. Every removal updates all of them.
		/// </summary>
		protected NGraphicsDeviceBase m_GraphicsDevice;

		/// <summary>
		/// Protected members - should never accessed directly - only use GetObjectFromFastKey()!
		/// </summary>
		protected SortedList m_arrFastKeyToObject;
		protected SortedList m_arrFastKeyToSlowKey;
		protected SortedList m_arrSlowKeyToFastKey;
		protected int m_nObjectCounter;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="graphics">The device to which this collection belongs.</param>
		public NSharedObjectCollection(NGraphicsDeviceBase graphics)
		{
			m_GraphicsDevice = graphics;
			m_nObjectCounter = 0;
			m_arrFastKeyToObject = new SortedList();
			m_arrFastKeyToSlowKey = new SortedList();
			m_arrSlowKeyToFastKey = new SortedList();
		}

		/// <summary>
		/// Destructor that disposes all ressources.
		/// </summary>
		~NSharedObjectCollection()
		{
			// The finalizer disposes every cached object when the collection was not disposed
			// explicitly.
			Clear();
		}


		/// <summary>
		/// Gets a NSharedObject from the collection with the specified key.
		/// </summary>
		/// <param name="nFastKey">The key as a value.</param>
		/// <returns>The object with the specified key.</returns>
		public NSharedObject GetObjectFromFastKey(long nFastKey)
		{
			// Zero is reserved to mean "no key", so it is never looked up.
			if(nFastKey == 0)
				return null;
			
			int nIndex = m_arrFastKeyToObject.IndexOfKey(nFastKey);
			if( nIndex == -1 )
				return null;
			
			NSharedObject sharedObject = (NSharedObject)m_arrFastKeyToObject.GetByIndex(nIndex);
			// Every lookup marks the object as used, which protects it from the next
			// DisposeUnusedObjects pass.
			sharedObject.m_bUsedInRender = true;
			return sharedObject;
		}

		/// <summary>
		/// Adds an object to the collection.
		/// </summary>
		/// <param name="sSlowKey">The slow key.</param>
		/// <param name="sharedObject">The object to add.</param>
		/// <returns></returns>
		public virtual long AddObject(string sSlowKey, NSharedObject sharedObject)
		{
			long nCounter = m_nObjectCounter;
			m_nObjectCounter++;

			// The device counter goes in the high 32 bits and the per-collection counter in the
			// low bits. Example: device 2, counter 5 gives 0x0000000200000005. Keys from an
			// earlier device counter do not match new entries.
			long nFastKey = ( (long)m_GraphicsDevice.DeviceCounter << 32 ) | nCounter;

			// add shared object to all lists:
			sharedObject.m_bUsedInRender = true;
			// SortedList.Add throws on a duplicate key, so a slow key must be added only after
			// GetFastKeyFromSlowKey returned 0.
			m_arrSlowKeyToFastKey.Add(sSlowKey, nFastKey);
			m_arrFastKeyToSlowKey.Add(nFastKey, sSlowKey);
			m_arrFastKeyToObject.Add(nFastKey, sharedObject);

			return nFastKey;
		}
		
		/// <summary>
		/// Searches for the corresponding key to a given key.
		/// </summary>
		/// <param name="sSlowKey">The slow (string) key.</param>
		/// <returns>The value of the corresponding key.</returns>
		public long GetFastKeyFromSlowKey(string sSlowKey)
		{
			int nIndex = m_arrSlowKeyToFastKey.IndexOfKey(sSlowKey);
			if(nIndex == -1)
				return 0;
			return (long)m_arrSlowKeyToFastKey.GetByIndex(nIndex);
		}


		/// <summary>
		/// Empties all lists holding the shared objects.
		/// </summary>
		public void Dispose()
		{
			// Suppressing finalization after an explicit Dispose prevents Clear from running a
			// second time in the finalizer.
			GC.SuppressFinalize(this);
			Clear();
		}

		public void Clear()
		{
			// go through all array entries and release them
			for(int i=0; i<m_arrFastKeyToObject.Count; i++)
			{
				((NSharedObject)m_arrFastKeyToObject.GetByIndex(i)).Dispose();
			}
			m_arrFastKeyToObject.Clear();
			m_arrSlowKeyToFastKey.Clear();
			m_arrFastKeyToSlowKey.Clear();
		}

		/// <summary>
		/// Disposes all objects that are not used anymore.
		/// </summary>
		public void DisposeUnusedObjects()
		{
			NSharedObject sharedObject;
			long	nFastKey;
			string  sSlowKey;
			int     nTempIndex;

			// Each pass is a mark-and-sweep step: an object used since the last pass is only
			// unmarked, and an object that was not used is disposed and removed. An object
			// therefore survives one idle pass only if it is used again before the next.
			for(int i=0; i<m_arrFastKeyToObject.Count; i++)
			{
				sharedObject = (NSharedObject)m_arrFastKeyToObject.GetByIndex(i);
				if(sharedObject.m_bUsedInRender == true)
				{
					sharedObject.m_bUsedInRender = false;
					continue;
				}
				nFastKey = (long)m_arrFastKeyToObject.GetKey(i);
				sharedObject.ClearDeviceSpecificResources();
				sharedObject.Dispose();

				nTempIndex = m_arrFastKeyToSlowKey.IndexOfKey(nFastKey);
				// The slow key must be read before its entry is removed, because it is needed to
				// find the reverse entry.
				sSlowKey = (string)m_arrFastKeyToSlowKey.GetByIndex(nTempIndex);
				m_arrFastKeyToSlowKey.RemoveAt(nTempIndex);

				nTempIndex = m_arrSlowKeyToFastKey.IndexOfKey(sSlowKey);
				m_arrSlowKeyToFastKey.RemoveAt(nTempIndex);

				m_arrFastKeyToObject.RemoveAt(i);
				// After RemoveAt the next entry moves to index i, so the index is stepped back so
				// that entry is not skipped.
				i--;
			}
		}

		/// <summary>
		/// Clears all device specific resources.
		/// </summary>
		public void ClearDeviceSpecificResources()
		{
			for(int i=0; i<m_arrFastKeyToObject.Count; i++)
			{
				((NSharedObject)m_arrFastKeyToObject.GetByIndex(i)).ClearDeviceSpecificResources();
			}
		}

		/// <summary>
		/// Removes all objects that are not compatible to the current device.
		/// </summary>
		public void ClearIncompatibleResources()
		{
			long	nFastKey;
			string  sSlowKey;
			int     nTempIndex;

			NSharedObject sharedObject;
			for(int i=0; i<m_arrFastKeyToObject.Count; i++)
			{
				sharedObject = (NSharedObject)m_arrFastKeyToObject.GetByIndex(i);
				if(sharedObject.IsObjectCompatibleWithDevice() == false)
				{
					sharedObject.Dispose();
					nFastKey = (long)m_arrFastKeyToObject.GetKey(i);

					nTempIndex = m_arrFastKeyToSlowKey.IndexOfKey(nFastKey);
					sSlowKey = (string)m_arrFastKeyToSlowKey.GetByIndex(nTempIndex);
					m_arrFastKeyToSlowKey.RemoveAt(nTempIndex);

					nTempIndex = m_arrSlowKeyToFastKey.IndexOfKey(sSlowKey);
					m_arrSlowKeyToFastKey.RemoveAt(nTempIndex);

					m_arrFastKeyToObject.RemoveAt(i);
					// As in DisposeUnusedObjects, the index is stepped back after removal so the
					// shifted entry is still checked.
					i--;
				}
			}
		}

		/// <summary>
		/// Creates all device specific resources.
		/// </summary>
		public void CreateDeviceSpecificResources()
		{
			for(int i=0; i<m_arrFastKeyToObject.Count; i++)
			{
				((NSharedObject)m_arrFastKeyToObject.GetByIndex(i)).CreateDeviceSpecificResources();
			}
		}


		//----------------------------------------------
		// public properties
		//----------------------------------------------

		public int Count
		{
			get{return m_arrFastKeyToObject.Count;}
		}
	}
	#endregion

	#region NSlowKeySharedObjectCollection
	/// <summary>
	/// Holds a collection of NSharedObject objects.
	/// </summary>
	/// <exclude/>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NSlowKeySharedObjectCollection : SortedList, IDisposable
	{
		protected NGraphicsDeviceBase m_GraphicsDevice;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="graphics">The device to which the collection belongs.</param>
		public NSlowKeySharedObjectCollection(NGraphicsDeviceBase graphics)
		{
			m_GraphicsDevice = graphics;
		}
		/// <summary>
		/// Destructor, disposes all objects.
		/// </summary>
		~NSlowKeySharedObjectCollection()
		{
			Clear();
		}

		/// <summary>
		/// Gets an SharedObject from the collection using the specified key.
		/// </summary>
		/// <param name="sSlowKey">The key.</param>
		/// <returns>The object with the specified key.</returns>
		public NSharedObject GetObjectFromSlowKey(string sSlowKey)
		{
			int nIndex = IndexOfKey(sSlowKey);
			if( nIndex == -1 )
				return null;

			NSharedObject sharedObject = (NSharedObject)GetByIndex(nIndex);
			sharedObject.m_bUsedInRender = true;

			return sharedObject;
		}
		
		/// <summary>
		/// Adds an object to the collection.
		/// </summary>
		/// <param name="sSlowKey">The slow key that shall be used to add the object.</param>
		/// <param name="sharedObject">The object to add.</param>
		public void AddObject(string sSlowKey, NSharedObject sharedObject)
		{
			sharedObject.m_bUsedInRender = true;
			Add(sSlowKey, sharedObject);
		}


		//----------------------------------------------
		// public methods
		//----------------------------------------------

		public void Dispose()
		{
			GC.SuppressFinalize(this);
			Clear();
		}

		public override void Clear()
		{
			// go through all array entries and release them
			for(int i=0; i<Count; i++)
			{
				((NSharedObject)GetByIndex(i)).Dispose();
			}
			base.Clear();
		}

		public void DisposeUnusedObjects()
		{
			NSharedObject sharedObject;

			// The same mark-and-sweep as NSharedObjectCollection, keyed only by the slow string
			// key.
			for(int i=0; i<Count; i++)
			{
				sharedObject = (NSharedObject)GetByIndex(i);
				if(sharedObject.m_bUsedInRender == true)
				{
					sharedObject.m_bUsedInRender = false;
					continue;
				}

				sharedObject.ClearDeviceSpecificResources();
				sharedObject.Dispose();
				RemoveAt(i);
				i--;
			}
		}

		public void ClearIncompatibleResources()
		{
			NSharedObject sharedObject;
			for(int i=0; i<Count; i++)
			{
				sharedObject = (NSharedObject)GetByIndex(i);
				if(sharedObject.IsObjectCompatibleWithDevice() == false)
				{
					sharedObject.Dispose();
					RemoveAt(i);
					i--;
				}
			}
		}
		public void ClearDeviceSpecificResources()
		{
			for(int i=0; i<Count; i++)
			{
				((NSharedObject)GetByIndex(i)).ClearDeviceSpecificResources();
			}
		}
		public void CreateDeviceSpecificResources()
		{
			for(int i=0; i<Count; i++)
			{
				((NSharedObject)GetByIndex(i)).CreateDeviceSpecificResources();
			}
		}
	}
	#endregion
	
	#region NUNandIDToObject
	/// <summary>
	/// Helper object used to store objects in an array that can be found later via a combination of a 
	/// unique number and an id.
	/// </summary>
	/// <exclude/>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NUNandIDToObject : SortedList
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public NUNandIDToObject()
		{
		}


		/// <summary>
		/// Adds an object.
		/// </summary>
		/// <param name="nUniqueNumber">The unique number.</param>
		/// <param name="nID">The associated id.</param>
		/// <param name="objValue">The object to add.</param>
		public void AddObject(int nUniqueNumber, int nID, object objValue)
		{
			// The unique number and the id are combined into one long key. Add throws if the same
			// pair is added twice.
			long nKey = ZenlaRen.Utility.NSystem.GetKeyFromUniqueNumberAndID(nUniqueNumber, nID);
			Add(nKey, objValue);
		}

		/// <summary>
		/// Gets an object by its unique number and id.
		/// </summary>
		/// <param name="nUniqueNumber">The unique number.</param>
		/// <param name="nID">The associated id.</param>
		/// <returns>The object (if it exists).</returns>
		public object GetByUnAndID(int nUniqueNumber, int nID)
		{
			long nKey = ZenlaRen.Utility.NSystem.GetKeyFromUniqueNumberAndID(nUniqueNumber, nID);
    
			int nIndex = IndexOfKey(nKey);
			if(nIndex == -1)
				return null;

			return GetByIndex(nIndex);
		}
	}
	#endregion
}
