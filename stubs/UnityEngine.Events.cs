// Stand-in for Unity's UnityEngine.Events: UnityAction and UnityEvent (listeners added at run time).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent {
		[NonSerialized] List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}
