/*
 * Tags a serialized field, with an optional Label, for a Unity property drawer.
 */
using UnityEngine;

namespace Hive {
	public class ToggleLeftAttribute : PropertyAttribute {
		public readonly string Label;
		public ToggleLeftAttribute() {}
		public ToggleLeftAttribute(string label) { Label = label; }
	}
}
