// Replacement for the Rewired input plug-in: every player's actions read the keyboard through the
// engine's Input, by the one map below.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public static class ReInput
	{
		// Action → (positive keys, negative keys).
		internal static readonly Dictionary<string, KeyCode[][]> map = new Dictionary<string, KeyCode[][]>
		{
			{ "Move Horizontal", new[] { new[] { KeyCode.RightArrow, KeyCode.D }, new[] { KeyCode.LeftArrow, KeyCode.A } } },
			{ "Jump", new[] { new[] { KeyCode.Space }, new KeyCode[0] } },
			{ "Use", new[] { new[] { KeyCode.E }, new KeyCode[0] } },
			{ "Back", new[] { new[] { KeyCode.Escape }, new KeyCode[0] } },
		};

		public sealed class PlayerHelper
		{
			public Player GetPlayer(int playerId) { return new Player(); }
		}
		public static PlayerHelper players { get; } = new PlayerHelper();
	}

	public sealed class Player
	{
		static KeyCode[][] Keys(string action) { KeyCode[][] k; return ReInput.map.TryGetValue(action, out k) ? k : new[] { new KeyCode[0], new KeyCode[0] }; }

		public float GetAxisRaw(string actionName)
		{
			KeyCode[][] k = Keys(actionName);
			return (System.Array.Exists(k[0], Input.GetKey) ? 1f : 0f) - (System.Array.Exists(k[1], Input.GetKey) ? 1f : 0f);
		}
		public bool GetButtonDown(string actionName) { return System.Array.Exists(Keys(actionName)[0], Input.GetKeyDown); }
	}
}
