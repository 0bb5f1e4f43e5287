// A plain stand-in for the touch-controls asset's input class: the start presses its buttons, and
// the engine's stand-in releases them at the end of each frame.
using System.Collections.Generic;

public static class ETCInput {
	public static HashSet<string> pressed = new HashSet<string> ();

	public static bool GetButtonDown (string name) { return pressed.Contains (name); }
}
