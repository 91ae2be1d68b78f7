namespace ZenlaRen.Diagram
{
	/// <summary> An object that takes part in cascading updates</summary>
	internal interface INCascadeUpdateParticipant
	{
		/// <summary> Called when a cascade update reaches this object</summary>
		void OnCascadeUpdate(NCascadeUpdateInfo updateInfo);

		/// <summary> Propagates a cascade update</summary>
		void CascadeUpdate(NCascadeUpdateInfo updateInfo);

		/// <summary> Starts a cascade update</summary>
		void StartCascadeUpdate();

		/// <summary> Suspends or resumes cascade updates</summary>
		void SuspendCascadeUpdate(bool bSuspend);
	}
}
