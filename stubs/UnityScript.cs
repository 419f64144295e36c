// Stand-in for UnityScript's dynamic Array (UnityScript.Lang.Array): a list with the members the game's
// scripts call.
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : ArrayList
	{
		public Array(params object[] values) : base(values) { }

		public int length { get { return Count; } }

		/// <summary>Removes and returns the first element.</summary>
		public object Shift()
		{
			object first = this[0];
			RemoveAt(0);
			return first;
		}
	}
}
