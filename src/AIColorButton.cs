using UnityEngine;

/// <summary>
/// Colour of an AI's button and skill effect, indexed by AI.colorButton.
/// </summary>
public static class AIColorButton {
	public const int Defense = 0;
	public const int Pass = 1;
	public const int Shoot = 2;
	public const int Skill = 3;
	public const int Selected = 4;
	/// <summary>
	/// Indexed by the constants above, so their order must match.
	/// </summary>
	public static readonly Color[] Colors = { Color.blue, Color.green, new Color(1, .2f, 0), new Color(.5f, 0, 1), Color.white };
}
