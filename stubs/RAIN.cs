// Stand-in for the RAIN AI rig: its working memory keeps the items the scripts set. RAIN's behaviour trees,
// which walk units to those points, are assets and are not rebuilt: nothing here moves a unit.
using System.Collections.Generic;
using System.Linq;

namespace RAIN.Core
{
	public class AIRig : UnityEngine.MonoBehaviour
	{
		AI ai;
		public AI AI => ai ??= new AI ();
		internal override string Shown => ai == null ? null : "memory " + string.Join (", ", ai.WorkingMemory.items.Select (i => $"{i.Key}={i.Value}"));
	}

	public class AI
	{
		public readonly WorkingMemory WorkingMemory = new WorkingMemory ();
	}

	public class WorkingMemory
	{
		internal readonly Dictionary<string, object> items = new Dictionary<string, object> ();
		public void SetItem<T> (string name, T value) => items [name] = value;
		public T GetItem<T> (string name) => items.TryGetValue (name, out var v) ? (T)v : default;
	}
}
