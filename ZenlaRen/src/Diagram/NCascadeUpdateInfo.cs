/*
 * Tracks a cascade update: the object that started it, the last object reached, and one saved last
 * object that StoreLastObject keeps and RestoreLastObject brings back. As a struct, changes stay
 * on the copy they are made on.
 */
namespace ZenlaRen.Diagram
{
    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
    public struct NCascadeUpdateInfo
    {
        internal NVisualObject m_Initiator;
        internal NVisualObject m_LastObject;
        internal NVisualObject m_StoredLastObject;

        internal NCascadeUpdateInfo( NVisualObject initator )
        {
            m_Initiator = initator;
            m_LastObject = initator;
            m_StoredLastObject = null;
        }

        internal void StoreLastObject()
        {
            m_StoredLastObject = m_LastObject;
        }

        internal void RestoreLastObject()
        {
            m_LastObject = m_StoredLastObject;
        }
    }
}
