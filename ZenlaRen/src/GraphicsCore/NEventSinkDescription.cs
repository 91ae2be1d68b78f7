namespace ZenlaRen.GraphicsCore
{
	using System.ComponentModel;

	/// <summary>
	/// Pairs an object event sink with the ID of the item inside it. ObjectEventSink is null when
	/// no object is found.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public struct NEventSinkDescription
	{
		public INObjectEventSink ObjectEventSink;
		public int ID;

		/// <summary>
		/// Initializes a new instance of the <see cref="NEventSinkDescription"/> struct.
		/// </summary>
		/// <param name="oes">The oes.</param>
		/// <param name="id">The id.</param>
		public NEventSinkDescription(INObjectEventSink oes, int id)
		{
			ObjectEventSink = oes;
			ID = id;
		}
	}
}
