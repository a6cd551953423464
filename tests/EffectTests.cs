/*
 * Builds objects through Host command lines, adding effect components with field settings, then
 * lets time pass with empty commands or waits and checks each object's transform, renderer,
 * animation or console output. Every test calls Host.Start before its commands.
 */
using UnityEngine;
using Xunit;

public class EffectTests {
	static Transform T (string name) {
		return Host.Object(name).transform;
	}

	[Fact]
	public void MovingEffectsMoveTheirObjects () {
		Host.Start();
		Host.Run("add Floater FloatScript", "add Spinner SelfRotatingObjectScript ROTATION_SPEED=90 axis=0,1,0",
			"add Drifter SpaceDriftingObjectScript speed=100", "add Mover SelfMovingObjectScript", "call Mover SelfMovingObjectScript MoveTo 1,2,3",
			"add Gear GearScript");
		float highest = 0, lowest = 0, gear = 0;
		// Each empty command counts as one frame here; the Floater's extremes are tracked over 300
		// of them and the Gear angle is sampled halfway.
		for (int frame = 0; frame < 300; frame++) {
			Host.Run("");
			highest = Mathf.Max(highest, T("Floater").position.y);
			lowest = Mathf.Min(lowest, T("Floater").position.y);
			if (frame == 150) gear = T("Gear").localEulerAngles.z;
		}

		// The float must swing past 0.05 both ways yet stay inside 0.5, a bounded oscillation.
		Assert.True(highest > 0.05f && lowest < -0.05f && highest < 0.5f && lowest > -0.5f);
		Assert.InRange(T("Drifter").position.z, -130f, 130f);
		Assert.Equal(new Vector3(1, 2, 3), T("Mover").localPosition);
		Assert.NotEqual(0f, gear);
		// Equal angles at frame 150 and at the end mean the gear holds its turn after that point.
		Assert.Equal(gear, T("Gear").localEulerAngles.z);

		float spun = T("Spinner").localEulerAngles.y;
		Host.Run("wait 1");
		// Mathf.Repeat wraps the difference, so a start at 300 and an end at 30 give -270, read as
		// 90, matching 90 degrees per second over one second.
		Assert.Equal(90f, Mathf.Repeat(T("Spinner").localEulerAngles.y - spun, 360f), 2);
	}

	[Fact]
	public void LifetimeEffectsHideAndDestroyTheirObjects () {
		Host.Start();
		Host.Run("add Temp SelfDeactivatingObjectScript life=0.5", "add Doomed SelfDestroyingObjectScript life=0.5",
			"add Fader Renderer", "add Fader SelfFadingObjectScript", "call Fader SelfFadingObjectScript FadeOut 0.5",
			"add Hider Renderer", "add Hider SelfHidingObjectScript", "call Hider SelfHidingObjectScript ResetCounter 0.5",
			"add Grower SelfScalingObjectScript delay=0.2");
		Assert.True(Host.Get<Renderer>("Hider").enabled);
		// The fade has begun by the time the add commands return, so alpha is already below 1.
		Assert.True(Host.Get<Renderer>("Fader").material.color.a < 1f);

		Host.Run("wait 1.5");

		Assert.False(Host.Object("Temp").activeSelf);
		// Host.Object only finds live objects, so a destroyed one comes back null.
		Assert.Null(Host.Object("Doomed"));
		Assert.False(Host.Object("Fader").activeSelf);
		Assert.False(Host.Get<Renderer>("Hider").enabled);
		Assert.True(T("Grower").localScale.x >= 1f);

		Host.Run("call Temp SelfDeactivatingObjectScript Reactivate", "call Hider SelfHidingObjectScript SetVisibility true true");
		Assert.True(Host.Object("Temp").activeSelf);
		Assert.True(Host.Get<Renderer>("Hider").enabled);
		// Visibility returns with a low alpha that climbs to full over the next second.
		Assert.InRange(Host.Get<Renderer>("Hider").material.color.a, 0.01f, 0.5f);
		Host.Run("wait 1");
		Assert.True(Host.Get<Renderer>("Hider").material.color.a >= 1f);
	}

	[Fact]
	public void RenderingEffectsChangeTheirMaterials () {
		Host.Start();
		Host.Run("add Storm Renderer", "add Storm LightningScript", "add Water Renderer", "add Water TexturePanningScript panSpeed=1,0",
			"add Beacon/PositionLight Renderer", "add Beacon/PositionLight/Halo Renderer", "add Beacon LightsScript lightsColor=1,0.5,0");

		string first = Host.Get<Renderer>("Storm").material.mainTexture.name;
		Host.Run("");
		Assert.NotEqual(first, Host.Get<Renderer>("Storm").material.mainTexture.name);
		Assert.StartsWith("Textures/Common/Lightning", first);

		Host.Run("wait 1");
		Assert.True(Host.Get<Renderer>("Water").material.mainTextureOffset.x > 0.25f);
		Color light = Host.Get<Renderer>("PositionLight").material.color;
		// The light keeps the 2:1 red-to-green ratio of lightsColor 1,0.5,0 at a brightness
		// strictly between 0 and 1, and the halo alpha is red/15: red 0.6 gives green 0.3 and
		// alpha 0.04.
		Assert.True(light.r > 0 && light.r < 1 && light.g == light.r / 2);
		Assert.Equal(light.r / 15, Host.Get<Renderer>("Halo").material.GetColor("_TintColor").a, 3);
	}

	[Fact]
	public void BillboardAnimationFrameAndAudioFollowTheirObjects () {
		Host.Start();
		T("Camera").position = new Vector3(0, 0, -10);
		string output = Host.Run("add Sign BillboardScript axis=0,1,0", "add Dancer Animation", "call Dancer Animation AddClip Wave Wave",
			"add Dancer AnimationFrame clipToPlay=Wave frame=10", "add Speaker AudioSource", "add Speaker AudioSourceScript");

		// With the camera at z -10 the sign turns 180 degrees about y to face it.
		Assert.Equal(180f, T("Sign").localEulerAngles.y, 2);
		// Frame 10 lands at 0.4 s, so 25 frames per second, and the pose is held without playing.
		Assert.Equal("Wave at 0.4s", Host.Get<Animation>("Dancer").pose);
		Assert.False(Host.Get<Animation>("Dancer").isPlaying);
		Assert.Contains("ciao", output);
		Assert.DoesNotContain("ciao", Host.Run("call Speaker AudioSource Stop", "wait 1"));
	}

	[Fact]
	public void AreaListenerTurnsWhileTold () {
		Host.Start();
		Host.Run("add Listener RotationCropScript", "call Listener RotationCropScript RotationStarted -1", "wait 1");
		float turned = T("Listener").localEulerAngles.y;
		// One second of turning gives about two degrees; after RotationStopped the angle must
		// hold.
		Assert.InRange(turned, 1.5f, 2.5f);

		Host.Run("call Listener RotationCropScript RotationStopped", "wait 1");
		Assert.Equal(turned, T("Listener").localEulerAngles.y, 3);
	}
}
