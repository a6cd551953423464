/*
 * Checks static data and conversions: per-scene render settings with fallbacks for unlisted
 * scenes, race colour tables, conversions between Color and HSLColor both ways, and rotation of a
 * room's six door flags.
 */
using UnityEngine;
using Xunit;

public class DataTests {
	[Fact]
	public void SceneSettingsTransferWithDefaultForUnlistedScenes () {
		SceneRenderSettings.TransferSettings("CloudCity");
		Assert.True(RenderSettings.fog);
		Assert.Equal((Color)new Color32(255, 212, 85, 255), RenderSettings.fogColor);
		Assert.Equal(100f, RenderSettings.fogStartDistance);
		Assert.Equal(200f, RenderSettings.fogEndDistance);
		Assert.Equal((Color)new Color32(129, 129, 129, 255), RenderSettings.ambientLight);

		// An unlisted scene name falls back to defaults: fog off, zero end distance and black
		// ambient light.
		SceneRenderSettings.TransferSettings("Nowhere");
		Assert.False(RenderSettings.fog);
		Assert.Equal(0f, RenderSettings.fogEndDistance);
		Assert.Equal(Color.black, RenderSettings.ambientLight);
	}

	[Fact]
	public void RaceColoursComeFromTheirTables () {
		Assert.Equal(new Color(9 / 255f, 166 / 255f, 166 / 255f), Character.GetColor(Character.GOOY, 1));
		Assert.Equal(new Color(1f, 145 / 255f, 0f), Character.GetColor("Nobody", 4));
		Assert.Equal(new Color(0f, 0f, 0f), Character.GetColor("Nobody", 2));
	}

	[Fact]
	public void HslConvertsBothWays () {
		// Magenta has max 1 and min 0, so lightness (1+0)/2 is 0.5 and saturation 1; alpha
		// survives the round trip.
		HSLColor magenta = new Color(1f, 0f, 1f, 0.5f);
		Assert.Equal(300f, magenta.h);
		Assert.Equal(1f, magenta.s);
		Assert.Equal(0.5f, magenta.l);
		Color back = magenta;
		Assert.Equal(new Color(1f, 0f, 1f, 0.5f), back);

		HSLColor grey = new Color(0.4f, 0.4f, 0.4f);
		Assert.Equal(0f, grey.s);
		Assert.Equal(new Color(0.4f, 0.4f, 0.4f), (Color)grey);

		// With s 0.5 and l 0.25, chroma is 0.25 and the offset 0.125, so hue 180 gives 0.125,
		// 0.375, 0.375.
		Color teal = new HSLColor(180f, 0.5f, 0.25f);
		Assert.Equal(0.125f, teal.r, 4);
		Assert.Equal(0.375f, teal.g, 4);
		Assert.Equal(0.375f, teal.b, 4);
	}

	[Fact]
	public void RoomDoorsRotateBothWays () {
		RoomStructure room = new RoomStructure(2, 1, new[] { true, true, false, false, false, false }, true);
		// Rotating by one moves each door flag one index up; rotating by minus one moves it down,
		// wrapping index 0 round to 5.
		room.Rotate(1);
		Assert.Equal(new[] { false, true, true, false, false, false }, room.doors);
		room.Rotate(-1);
		room.Rotate(-1);
		Assert.Equal(new[] { true, false, false, false, false, true }, room.doors);
	}
}
