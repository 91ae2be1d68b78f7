using System.ComponentModel ;

using ZenlaRen.Standard;
using ZenlaRen.History;

namespace ZenlaRen.Diagram 
{
/// <summary>
/// <c>NDocumentHistoryTargetStub</c> is internal ZenlaRen class. 
/// </summary>
/// <remarks>
/// Not for external use.
/// </remarks>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NDocumentHistoryTargetStub: NHistoryTargetStub
	{

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="history">history object</param>
        /// <param name="guidPool">guid pool</param>
        /// <param name="target">history target</param>
        public NDocumentHistoryTargetStub(NHistory history, INHistoryGUIDPool guidPool, INHistoryTarget target):
            base(history, guidPool, target) 
		{
		}

		/// <summary>
		/// Update the target's fill effect.
		/// </summary>
		/// <param name="oldFE">Instance of NFillEffect with old value.</param>
		/// <param name="newFE">Instance of NFillEffect with new value. This new value is the source for old value of the same variable.</param>
		/// <param name="fieldName">Name of the variable in the owner class.</param>
		/// <returns>True if processed, false to be processed by default procedure (target.OnNestedStateChange(oldFE.m_HistoryStubHolder.m_NestedObjectPath)).</returns>		
		public virtual bool	UpdateFillEffect(NFillEffect oldFE, NFillEffect newFE, string fieldName)
		{
			// Copies the new values into the existing old instance rather than swapping
			// references, so every holder of that instance sees them. The target is then told
			// which nested path changed. Returning true stops the default procedure from running
			// the notification a second time. fieldName is not used.
			oldFE.InitFromFillEffect(newFE);
            m_Target.OnNestedStateChange(oldFE.m_HistoryStubHolder.m_NestedObjectPath) ;
			return true;
		}

		/// <summary>
		/// Update the target's line properties.
		/// </summary>
		/// <param name="oldLP">Instance of NLineProperties with old value.</param>
		/// <param name="newLP">Instance of NLineProperties with new value. This new value is the source for old value of the same variable.</param>
		/// <param name="fieldName">Name of the variable in the owner class.</param>
		/// <returns>True if processed, false to be processed by default procedure (target.OnNestedStateChange(oldLP.m_HistoryStubHolder.m_NestedObjectPath)).</returns>				
		public virtual bool	UpdateLineProps(NLineProperties oldLP, NLineProperties newLP, string fieldName)
		{
			// Same pattern as UpdateFillEffect: copy in place, notify by nested path, return true.
			oldLP.InitFromLineProperties(newLP);
            m_Target.OnNestedStateChange(oldLP.m_HistoryStubHolder.m_NestedObjectPath) ;
			return true;
		}

		/// <summary>
		/// Update the shadow.
		/// </summary>
		/// <param name="oldShadow">Instance of NShadow with old value.</param>
		/// <param name="newShadow">Instance of NShadow with new value. This new value is the source for old value of the same variable.</param>
		/// <param name="fieldName">Name of the variable in the owner class.</param>
		/// <returns>True if processed, false to be processed by default procedure (target.OnNestedStateChange(oldShadow.m_HistoryStubHolder.m_NestedObjectPath)).</returns>				
		public virtual bool	UpdateShadow(NShadow oldShadow, NShadow newShadow, string fieldName)		
		{
			// Same pattern as UpdateFillEffect, for the shadow.
			oldShadow.InitFromShadow(newShadow);
            m_Target.OnNestedStateChange(oldShadow.m_HistoryStubHolder.m_NestedObjectPath) ;
			return true;
		}

		/// <summary>
		/// Update the text propertites.
		/// </summary>
		/// <param name="oldText">Instance of NText with old value.</param>
		/// <param name="newText">Instance of NText with new value. This new value is the source for old value of the same variable.</param>
		/// <param name="fieldName">Name of the variable in the owner class.</param>
		/// <returns>True if processed, false to be processed by default procedure (target.OnNestedStateChange(oldText.m_HistoryStubHolder.m_NestedObjectPath)).</returns>				
		public virtual bool	UpdateTextProps(NText oldText, NText newText, string fieldName)
		{
			// Same pattern as UpdateFillEffect, for the text.
			oldText.InitFromText(newText);
            m_Target.OnNestedStateChange(oldText.m_HistoryStubHolder.m_NestedObjectPath) ;
			return true;
		}
	}
}
