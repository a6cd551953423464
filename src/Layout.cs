/*
 * Names layouts by string constant; the class holds no state or methods.
 */
using UnityEngine;


public class Layout {
	public const string CLASSIC = "Classic";
	public const string CLASSIC_NO_CENTRE = "ClassicNoCentre";
	public const string DOWNED_UFHO = "DownedUFHO";
	public const string TUTORIAL = "Tutorial";
	public const string TWO_AREAS = "TwoAreas";
	public const string AI = "AI";
	public const string CONNECTED_HUB = "ConnectedHub";
}
