/*
 * Names each stage by string constant and pairs the playable ones with display names.
 */
using System;
using UnityEngine;

public class Stage {
	public const string MAIN_MENU = "MainMenu";
	public const string SPACE_WALK = "SpaceWalk";
	public const string VR_ROOM = "VRRoom";
	public const string CLOUD_CITY = "CloudCity";
	public const string DOWNED_UFHO = "DownedUFHO";
	public const string CROP_CIRCLES = "CropCircles";
	public const string SPACEPORT = "Spaceport";
	public const string RAVINE = "Ravine";
	public const string AREA_15 = "Area15";
	public const string COMMANDER_PALACE = "CommanderPalace";
	public const string VOID = "Void";



	/// <summary>
	/// Leaves MAIN_MENU out, so it holds ten stages.
	/// </summary>
	public static string[] ALL_STAGES = {SPACE_WALK, VR_ROOM, CLOUD_CITY, DOWNED_UFHO, CROP_CIRCLES, SPACEPORT, RAVINE, AREA_15, COMMANDER_PALACE, VOID};

	/// <summary>
	/// Display names match ALL_STAGES by index, so both arrays must keep the same order and the
	/// same length of ten.
	/// </summary>
	public static String[] NAMES = {"The Asteroid Belt", "Goonia", "City in the Clouds", "Crash Site", "Crop Circles", "HEXACO Space Gas Station", "Chasm", "Area 15","The Palace","The Void"};
}
