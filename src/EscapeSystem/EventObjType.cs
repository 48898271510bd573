namespace EscapeSystem
{
	/// <summary>
	/// IObjEvent.type の値
	/// </summary>
	public static class EventObjType
	{
		/// <summary>
		/// 2D objects, the usual tap events (BgObjEvent's オブジェクト2D). A press of one locks
		/// further presses until the next frame.
		/// </summary>
		public const int Events = 0;

		/// <summary>
		/// 3D objects (BgObjEvent's オブジェクト3D).
		/// </summary>
		public const int Object3D = 1;
	}
}
