// Stands in for UnityEngine.Events: UnityAction and UnityEvent (runtime listeners only).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void RemoveListener(UnityAction call) { listeners.Remove(call); }

		public void RemoveAllListeners() { listeners.Clear(); }

		// Listeners added or removed by a listener take effect from the next Invoke, as in Unity.
		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) call();
		}

		// A copy with its own listener list, so that a copied Button does not share the original's.
		internal UnityEvent Copy()
		{
			UnityEvent copy = (UnityEvent)MemberwiseClone();
			copy.listeners = new List<UnityAction>(listeners);
			return copy;
		}
	}
}
