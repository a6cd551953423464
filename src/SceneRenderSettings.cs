/*
 * Applies per-scene fog and ambient lighting to Unity's global RenderSettings. The static
 * constructor fills a table of RenderS values keyed by scene name before first use.
 * TransferSettings looks a name up, falls back to the Default entry for any unknown name, and
 * copies every field across. The lookup is case-sensitive, so a name must match a key exactly.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class SceneRenderSettings
{
	private static Dictionary<string, RenderS> sceneSettings;

	static SceneRenderSettings(){
		sceneSettings = new Dictionary<string, RenderS> ();

		// Add throws on a duplicate key, so each scene name may appear only once. Every entry uses
		// linear fog, under which Unity uses the start and end distances rather than the density.
		sceneSettings.Add ("Default", new RenderS(false, Color.black, FogMode.Linear, 0, 0,0, Color.black));
		sceneSettings.Add ("CommanderPalace", new RenderS (true, new Color32 (173, 215, 191, 255), FogMode.Linear, 1.0f, 40, 130, new Color32 (11, 11, 11, 255)));
		sceneSettings.Add ("CloudCity", new RenderS (true, new Color32 (255,212,85,255), FogMode.Linear, 1.0f, 100, 200, new Color32 (129, 129, 129, 255)));
		sceneSettings.Add ("Ravine", new RenderS (true, new Color32 (218, 229, 236, 255), FogMode.Linear, 0.01f, 40, 160, new Color32 (140, 140, 140, 255)));
		sceneSettings.Add ("Area15", new RenderS (false, Color.black, FogMode.Linear, 0, 0, 0, new Color32 (140, 140, 140, 255)));
		sceneSettings.Add ("Spaceport", new RenderS (false, Color.black, FogMode.Linear, 0, 0, 0, new Color32 (128, 126, 131, 255)));
		sceneSettings.Add ("DownedUFHO", new RenderS (false, Color.black, FogMode.Linear, 0, 0, 0, new Color32 (140, 140, 140, 255)));
		sceneSettings.Add ("Void", new RenderS (false, Color.black, FogMode.Linear, 0.01f, 40, 60, new Color32 (255, 118, 0, 255)));
		sceneSettings.Add ("Characters", new RenderS (false, Color.black, FogMode.Linear, 0.01f, 40, 60, new Color32 (88, 89, 94, 255)));

		sceneSettings.Add ("Objects", new RenderS (false, Color.black, FogMode.Linear, 0.01f, 40, 60, new Color32 (88, 89, 94, 255)));

	}

	/// <summary>
	/// Every field is written on each call, so values from a previous scene never carry over, even
	/// when the new entry turns fog off.
	/// </summary>
	public static void TransferSettings(String sceneName){
		// If scene is not in dictionary, use default settings
		if(!sceneSettings.ContainsKey(sceneName)) sceneName = "Default";

		RenderS settings = sceneSettings [sceneName];

		// Fog
		RenderSettings.fog = settings.theresFog;
		RenderSettings.fogColor = settings.fogColor;
		RenderSettings.fogMode = settings.fogMode;
		RenderSettings.fogDensity = settings.fogDensity;
		RenderSettings.fogStartDistance = settings.fogStart;
		RenderSettings.fogEndDistance = settings.fogEnd;

		// Lighting
		RenderSettings.ambientLight = settings.ambientLight;
	}
}

public struct RenderS
{
	/// <summary>
	/// The fog color arrives as Color32 and is stored as Color through Unity's implicit conversion,
	/// which turns 0–255 channels into 0–1.
	/// </summary>
	public RenderS(bool f, Color32 fC, FogMode fM, float fD, float fS, float fE, Color amb)
	{
		theresFog = f;
		fogColor = fC;
		fogMode = fM;
		fogDensity = fD;
		fogStart = fS;
		fogEnd = fE;

		ambientLight = amb;
	}

	public bool theresFog;
	public FogMode fogMode;
	public float fogDensity;
	public float fogStart;
	public float fogEnd;
	public Color fogColor;
	public Color ambientLight;


}
