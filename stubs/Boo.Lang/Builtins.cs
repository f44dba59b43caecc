// Stand-in for Boo's runtime library, with only the member that the game calls.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang {
	public static class Builtins {
		/// <summary>
		/// A reversed copy, so the caller may change the original while it walks the copy.
		/// </summary>
		public static IEnumerable reversed (IEnumerable enumerable) {
			List<object> items = new List<object>();
			foreach (object item in enumerable) {
				items.Add(item);
			}
			items.Reverse();
			return items;
		}
	}
}
