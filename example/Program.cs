/*
 * Runs a console walk-through of the library. It fetches the game foundation twice and a named
 * extension component twice, and prints the storage path and the rect-transform state. It then
 * converts a cached GUI style and round-trips a small JSON save through the binary and text
 * formatters. Last, it converts a UTC time to a Unix timestamp and back, printing each result.
 */
using System;
using System.Text;
using Hive;
using Hive.Json;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The game's own foundation: its log level and a static accessor.
	/// </summary>
	public class GameFoundation : FoundationBase
	{
		public override LogLevel LogLevel { get; set; }

		public static GameFoundation Current
		{
			get
			{
				return GetFoundationInstance<GameFoundation>();
			}
		}
	}

	/// <summary>
	/// An extension component that lives under the foundation.
	/// </summary>
	public class Hud : MonoBehaviourWrapper
	{
	}

	public static class Program
	{
		public static void Main()
		{
			var foundation = GameFoundation.Current;
			// The last value shows whether a second read of Current hands back the same instance.
			Console.WriteLine("foundation: {0} on '{1}', same again: {2}", foundation.GetType().Name, foundation.gameObject.name, foundation == GameFoundation.Current);

			var hud = FoundationBase.GetExtensionComponentInstance<Hud>("Hud");
			Console.WriteLine("extension: '{0}', found again: {1}", hud.gameObject.name, hud == FoundationBase.GetExtensionComponentInstance<Hud>("Hud"));
			Console.WriteLine("storage: {0}", foundation.InternalStoragePath);
			// HasRectTransform is printed on both sides of the rectTransform read, so the output
			// shows whether that read changes it.
			Console.WriteLine("rectTransform: before {0}, gives {1}, after {2}", hud.HasRectTransform, hud.rectTransform.GetType().Name, hud.HasRectTransform);

			var style = new GUICachedStyle(() => new GUIStyle());
			// This line compiles through a user-defined implicit conversion from GUICachedStyle to
			// GUIStyle.
			GUIStyle guiStyle = style;
			Console.WriteLine("cached style: same again {0}", guiStyle == style.GetStyle());

			var save = new JsonObject();
			save.SetStringToPath("player/name", "Ada");
			// This write separates with '.' and the read below uses '/', so the printed level
			// shows whether both separators reach the same node.
			save.SetInt32ToPath("player.level", 7);
			save.SetDoubleToPath("player/stats.speed", 1.5);
			var bytes = new JsonBinaryFormatter().Serialize(save);
			var loaded = (JsonObject)new JsonBinaryFormatter().Deserialize(bytes);
			Console.WriteLine("binary: {0} bytes, player {1}, level {2}, speed {3}", bytes.Length, loaded.GetStringFromPath("player/name"), loaded.GetInt32FromPath("player/level"), loaded.GetDoubleFromPath("player/stats/speed"));
			Console.WriteLine("text: {0}", Encoding.UTF8.GetString(new JsonStringFormatter().Serialize(loaded)));

			var timestamp = new DateTime(2026, 12, 13, 12, 0, 0, DateTimeKind.Utc).ToUnixTimestamp();
			var date = DateTimeExtension.FromUnixTimestamp(timestamp);
			Console.WriteLine("unix: {0} is {1:yyyy-MM-dd HH:mm:ss} {2}", timestamp, date, date.Kind);
		}
	}
}
