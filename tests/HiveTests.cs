/*
 * Tests the engine-side helpers against the engine stubs: the foundation singleton and its
 * extension lookup, the wrapper that swaps its plain Transform for a RectTransform on first use,
 * the cached GUI style, and Unix timestamp conversion.
 */
using System;
using Hive;
using UnityEngine;
using Xunit;

namespace Hive.Tests
{
	public class FoundationBaseTests
	{
		private class TestFoundation : FoundationBase
		{
			public override LogLevel LogLevel { get; set; }

			public static TestFoundation Get(bool reset)
			{
				if (reset)
				{
					// Clearing the cached instance forces a fresh lookup, and the third Get below
					// shows that this finds the foundation already made instead of building a
					// second one.
					_instance = null;
				}
				return GetFoundationInstance<TestFoundation>();
			}
		}

		private class TestExtension : MonoBehaviour
		{
		}

		[Fact]
		public void SingletonAndExtensions()
		{
			var foundation = TestFoundation.Get(true);
			Assert.Equal(FoundationBase.UNIQUE_NAME, foundation.gameObject.name);
			Assert.Same(foundation, TestFoundation.Get(false));
			Assert.Same(foundation, TestFoundation.Get(true));

			var extension = FoundationBase.GetExtensionComponentInstance<TestExtension>("Extension");
			Assert.Equal("Extension", extension.gameObject.name);
			// A second request under another name returns the first extension, so the name only
			// takes effect when the component is first made.
			Assert.Same(extension, FoundationBase.GetExtensionComponentInstance<TestExtension>("Other"));
			// In the stubs, persistentDataPath is the system temp folder.
			Assert.Equal(Application.persistentDataPath, foundation.InternalStoragePath);
		}
	}

	public class EngineHelperTests
	{
		[Fact]
		public void RectTransformReplacesTransform()
		{
			var wrapper = new GameObject("Ui").AddComponent<MonoBehaviourWrapper>();
			var plain = wrapper.transform;
			Assert.False(wrapper.HasRectTransform);
			Assert.Same(plain, wrapper.transform);

			// The first read of rectTransform swaps the plain Transform for a RectTransform, which
			// then serves as transform and as the Transform component.
			var rect = wrapper.rectTransform;
			Assert.NotSame(plain, rect);
			Assert.Same(rect, wrapper.transform);
			Assert.Same(rect, wrapper.GetComponent<Transform>());
			Assert.True(wrapper.HasRectTransform);
			Assert.Same(rect, wrapper.rectTransform);
		}

		[Fact]
		public void CachedStyle()
		{
			var calls = 0;
			// The factory returns null, yet it runs once across two GetStyle calls, so even a null
			// result stays cached.
			var style = new GUICachedStyle(() =>
			{
				calls++;
				return null;
			});
			Assert.Null(style.GetStyle());
			Assert.Null(style.GetStyle());
			Assert.Equal(1, calls);

			// With no factory, the conversion still yields a style, the same one that GetStyle
			// returns.
			var plain = new GUICachedStyle(null);
			GUIStyle converted = plain;
			Assert.NotNull(converted);
			Assert.Same(converted, plain.GetStyle());
		}

		[Fact]
		public void UnixTimestamps()
		{
			// Timestamps are whole seconds: 1 minute 40 seconds 900 ms gives 100, and the 900 ms
			// is dropped.
			Assert.Equal(100UL, new DateTime(1970, 1, 1, 0, 1, 40, 900, DateTimeKind.Utc).ToUnixTimestamp());
			var date = DateTimeExtension.FromUnixTimestamp(100);
			// FromUnixTimestamp gives local time; converted back to UTC it is 00:01:40 and gives
			// 100 again.
			Assert.Equal(DateTimeKind.Local, date.Kind);
			Assert.Equal(new DateTime(1970, 1, 1, 0, 1, 40, DateTimeKind.Utc), date.ToUniversalTime());
			Assert.Equal(100UL, date.ToUnixTimestamp());
		}
	}
}
