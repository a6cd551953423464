/*
 * Maps a race name and a variation index to a Unity Color. Ten race constants each have a
 * four-entry RGB table in 0–255 units. GetColor picks the table for the race and the entry for the
 * variation, then scales it into the 0–1 range that Color expects. The other string constants are
 * shared names with no logic behind them here.
 */
using UnityEngine;

public class Character {

	public const string GOOY = "Gooy";
	public const string JEEVIL = "Jeevil";
	public const string RENEGOOY = "Renegooy";
	public const string TREMODILLO = "Tremodillo";
	public const string COMMANDER = "Commander";
	public const string CORTEX = "Cortex";
	public const string CRITTER = "Critter";
	public const string HEXABOT = "Hexabot";
	public const string GOOO = "Gooo";
	public const string GISH = "Gish";

	public const string BERET = "Beret";
	public const string COMMANDER_CAP = "CommanderCap";
	public const string NERDY_GLASSES = "NerdyGlasses";
	public const string SHORT_MOVE_CLIP = "ShortMove";
	public const string LONG_MOVE_CLIP = "LongMove";
	public const string DRILL = "Drill";
	public const string CONTROL = "Control";
	public const string APPEAR = "Appear";
	public const string DISAPPEAR = "Disappear";
	public const string IDLE_CLIP = "Idle";
	public const string STANDARD = "Standard";
	public const string LIQUID = "Liquid";
	public const string SOLID = "Solid";

	/// <summary>
	/// Lists every race that has a color table below, ten in all, and each name here has a matching
	/// case in GetColor.
	/// </summary>
	public static string[] ALL_RACES = { GOOY, JEEVIL, HEXABOT, TREMODILLO, CRITTER, RENEGOOY, GOOO, CORTEX, GISH, COMMANDER };

	/// <summary>
	/// Each race table holds four RGB entries in 0–255 units, indexed by variation 0 to 3.
	/// </summary>
	public static Vector3[] GOOY_COLOR = { new Vector3(22, 129, 48), new Vector3(9, 166, 166), new Vector3(110, 120, 234), new Vector3(147, 185, 10) };
	public static Vector3[] JEEVIL_COLOR = { new Vector3(182, 18, 192), new Vector3(96, 0, 239), new Vector3(156, 0, 48), new Vector3(115, 54, 24) };
	public static Vector3[] RENEGOOY_COLOR = { new Vector3(90, 15, 141), new Vector3(126, 34, 90), new Vector3(50, 67, 156), new Vector3(28, 139, 116) };
	public static Vector3[] TREMODILLO_COLOR = { new Vector3(208, 229, 0), new Vector3(73, 192, 199), new Vector3(139, 83, 23), new Vector3(65, 164, 60) };
	public static Vector3[] COMMANDER_COLOR = { new Vector3(95, 95, 95), new Vector3(150, 0, 150), new Vector3(0, 117, 171), new Vector3(150, 0, 0) };
	public static Vector3[] CORTEX_COLOR = { new Vector3(0, 63, 173), new Vector3(68, 129, 131), new Vector3(133, 0, 0), new Vector3(45, 45, 45) };
	public static Vector3[] CRITTER_COLOR = { new Vector3(106, 198, 16), new Vector3(114, 78, 0), new Vector3(0, 190, 130), new Vector3(71, 71, 71) };
	public static Vector3[] HEXABOT_COLOR = { new Vector3(184, 233, 240), new Vector3(31, 65, 107), new Vector3(113, 105, 105), new Vector3(37, 37, 37) };
	public static Vector3[] GOOO_COLOR = { new Vector3(50, 50, 50), new Vector3(51, 107, 14), new Vector3(122, 122, 122), new Vector3(187, 163, 0) };
	public static Vector3[] GISH_COLOR = { new Vector3(255, 161, 0), new Vector3(126, 0, 0), new Vector3(0, 55, 190), new Vector3(137, 137, 137) };



	/// <summary>
	/// Variation 4 bypasses the race tables and returns one fixed color for any race. Variations
	/// 0–3 index the race's table. Any other value, including a negative one, throws an
	/// index-out-of-range exception when the race is known.
	/// </summary>
	public static Color GetColor(string race, int variation) {
		// Stays black (0, 0, 0) when the race matches no case, so an unknown race name yields
		// black rather than an error, whatever the variation.
		Vector3 color = new Vector3(0,0);

		if (variation != 4) {
			switch (race) {

				case GOOY:
					color = GOOY_COLOR [variation];
					break;

				case JEEVIL:
					color = JEEVIL_COLOR [variation];
					break;

				case RENEGOOY:
					color = RENEGOOY_COLOR [variation];
					break;

				case TREMODILLO:
					color = TREMODILLO_COLOR [variation];
					break;

				case COMMANDER:
					color = COMMANDER_COLOR [variation];
					break;

				case CORTEX:
					color = CORTEX_COLOR [variation];
					break;

				case CRITTER:
					color = CRITTER_COLOR [variation];
					break;

				case HEXABOT:
					color = HEXABOT_COLOR [variation];
					break;

				case GOOO:
					color = GOOO_COLOR [variation];
					break;

				case GISH:
					color = GISH_COLOR [variation];
					break;

			}
		} else {
			color = new Vector3(255, 145, 0);
		}

		// Vector3 components are floats, so this divides in floating point. For example, Gooy
		// variation 0 gives (22, 129, 48)/255 ≈ (0.086, 0.506, 0.188), and the three-argument
		// Color constructor sets alpha to 1.
		return new Color(color.x/255,color.y/255,color.z/255);
	}
}
