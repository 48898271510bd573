namespace EscapeSystem
{
	/// <summary>
	/// タップされるオブジェクトのイベント
	/// InputEventTrigger reaches background and up-screen objects through this.
	/// </summary>
	public interface IObjEvent
	{
		/// <summary>
		/// One of the EventObjType values.
		/// </summary>
		int type { get; }

		bool IsButtonDown { get; }

		bool IsButtonUp { get; }

		void ButtonDown();

		void ButtonUp();

		void ButtonMove();

		void ButtonMoved();

		void ButtonStay();
	}
}
