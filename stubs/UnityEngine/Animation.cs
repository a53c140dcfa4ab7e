// Stand-in for Unity's Animator: it holds its controller, enabled flag and parameters, and plays nothing.
using System.Collections.Generic;

namespace UnityEngine {
	public class RuntimeAnimatorController : Object { }

	public sealed class Animator : Behaviour {
		public RuntimeAnimatorController runtimeAnimatorController;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }
		public void Play(string stateName) { }
		public void Play(string stateName, int layer, float normalizedTime) { }
	}
}
