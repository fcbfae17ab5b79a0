// Replacement for Unity Standard Assets' CrossPlatformInputManager: virtual buttons pressed by code
// (the touch and remote paths); a press reads as "down" in the frame after it was made.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, int> pressedAt = new Dictionary<string, int>();

		public static void SetButtonDown(string name) { pressedAt[name] = Time.frameCount; }
		public static void SetButtonUp(string name) { }
		public static bool GetButtonDown(string name) { int f; return pressedAt.TryGetValue(name, out f) && f == Time.frameCount - 1; }
	}
}
