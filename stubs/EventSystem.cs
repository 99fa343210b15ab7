// Plain stand-in for Unity's engine: the UI event system (only whether a pointer is over the UI, as the host says).
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static EventSystem s_Current, s_Default;

		// The scene's enabled event system, or a detached one when the scene has none.
		public static EventSystem current
		{
			get { return s_Current ?? (s_Default ??= new EventSystem()); }
			set { s_Current = value; }
		}

		void OnEnable() { s_Current = this; }
		void OnDisable() { if (s_Current == this) s_Current = null; }

		public bool IsPointerOverGameObject(int pointerId) => StandIn.pointerOverUI;
	}
}
