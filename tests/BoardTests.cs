/*
 * Drives the app through Host the way a user would, with clicks, waits and script calls, then
 * checks the board that BoardManager has built. Each test starts with Host.Start and a scripted
 * visit to a planet page, and where Host.Run's returned text is checked it holds one printed line
 * per call. The checks cover the layout of seven areas of seven rooms in hexagonal slots, area and
 * room turns with their busy state and renumbering, swipe exits between rooms, BoardStructure's
 * index rules and the spherical conversions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests {
	/// <summary>
	/// Clicks the planets button and then the entry named by the planet id, and waits one second so
	/// the board is built before BoardManager is read.
	/// </summary>
	static BoardManager OpenPlanet (int id) {
		Host.Start();
		Host.Run("click PlanetsButton", "click " + id, "wait 1");
		return Host.Get<BoardManager>("BoardManager");
	}

	// The slot of piece i around a centre, at 90 - 60i degrees.
	static Vector3 Slot (Vector3 centre, float radius, int i, float y) {
		// Example: piece 1 is at 30 degrees, so with radius 8.72 it lies 7.55 along x and 4.36
		// along z from the centre; piece 0 lies straight along +z and piece 6 is the centre
		// itself. The height is set outright rather than taken from the centre.
		float angle = (90 - 60 * i) * Mathf.Deg2Rad;
		return i == 6 ? new Vector3(centre.x, y, centre.z) : new Vector3(centre.x + radius * Mathf.Cos(angle), y, centre.z + radius * Mathf.Sin(angle));
	}

	static void Near (Vector3 expected, Vector3 actual) {
		// Positions must agree to within 0.01 units, so float rounding in the transform and slot
		// maths does not fail a test, and the message shows both vectors.
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
	}

	[Fact]
	public void EachPlanetBuildsItsBoard () {
		foreach (WikiItem planet in WikiItems.planets) {
			BoardManager board = OpenPlanet(planet.id);
			// Object names follow the scene: VRRoom uses the Laser pieces, CommanderPalace the
			// Clockwork ones and every other planet the Classic ones.
			string prefix = planet.sceneName == "VRRoom" ? "Laser" : planet.sceneName == "CommanderPalace" ? "Clockwork" : "Classic";
			bool downed = planet.sceneName == "DownedUFHO";

			for (int i = 0; i < 7; i++) {
				GameObject area = board.GetGraphicArea(i);
				Assert.Equal(prefix + "Area " + i, area.name);
				// On the downed scene areas 1 and 4 are switched off; every other area is active.
				// activeSelf is checked, so a parent's state does not affect this.
				Assert.Equal(!downed || (i != 1 && i != 4), area.activeSelf);
				Assert.Same(Host.Object("UFHO").transform, area.transform.parent);
				// Areas lie on radius 8.72 around the world origin at height 0.1, and rooms on
				// radius 2.61 around their area's world position at height 0.15.
				Near(Slot(Vector3.zero, 8.72f, i, 0.1f), area.transform.position);
				for (int j = 0; j < 7; j++) {
					GameObject room = board.GetGraphicRoom(i, j);
					Assert.Equal(prefix + "Room " + i + "_" + j, room.name);
					Assert.Equal(j, board.GetRoomScript(i, j).roomId);
					Assert.Equal(i, board.GetRoomScript(i, j).areaId);
					Near(Slot(area.transform.position, 2.61f, j, 0.15f), room.transform.position);
					Texture texture = room.transform.FindChild("Walls").renderer.material.GetTexture("_MainTex");
					// Laser rooms carry no main texture; the others use one of six room textures,
					// numbered 0 to 5, of their own style.
					if (prefix == "Laser")
						Assert.Null(texture);
					else
						Assert.Matches("^Textures/UFHOElements/" + prefix + "Room[0-5]$", texture.name);
				}
			}
			// Room 3 of area 2 is also hidden on the downed board.
			Assert.Equal(!downed, board.GetGraphicRoom(2, 3).activeSelf);
		}
	}

	[Fact]
	public void AreaRotationTurnsRenumbersAndTellsItsListener () {
		BoardManager board = OpenPlanet(0);
		AreaScript area = board.GetAreaScript(3);
		Transform listener = Host.Object("AreaListener3").transform;
		GameObject formerRoom0 = board.GetGraphicRoom(3, 0);

		// The second call comes while the first turn is still running, so it is refused and the
		// output reads true then false; during the turn the area reports a busy child and its
		// gear's collider is off.
		Assert.Equal("true\nfalse\n", Host.Run("call \"LaserArea 3\" AreaScript Rotate 1 60", "call \"LaserArea 3\" AreaScript Rotate 1 60"));
		Assert.True(area.IsAnyChildBusy());
		Assert.False(area.gear.collider.enabled);
		Host.Run("wait 1");

		// One second is enough for a 60 degree turn; afterwards the room that sat in slot 0 is
		// reached by index 1, and every room's roomId and position match its new slot.
		Assert.Equal(60f, area.transform.localEulerAngles.y, 3);
		Assert.Same(formerRoom0, board.GetGraphicRoom(3, 1));
		for (int j = 0; j < 7; j++) {
			Assert.Equal(j, board.GetRoomScript(3, j).roomId);
			Near(Slot(area.transform.position, 2.61f, j, 0.15f), board.GetGraphicRoom(3, j).transform.position);
		}
		Assert.False(area.IsAnyChildBusy());
		Assert.True(area.gear.collider.enabled);
		// The listener turns along with the area and then stays put: another second changes
		// nothing.
		float turned = listener.localEulerAngles.y;
		Assert.NotEqual(0f, turned);
		Host.Run("wait 1");
		Assert.Equal(turned, listener.localEulerAngles.y);

		// Turning back by 120 with a two-second wait: 60 - 120 = -60 reads back as 300, and the
		// room that had moved to slot 1 goes two slots back, wrapping to 5.
		Host.Run("call \"LaserArea 3\" AreaScript Rotate -1 120", "wait 2");

		Assert.Equal(300f, area.transform.localEulerAngles.y, 3);
		Assert.Same(formerRoom0, board.GetGraphicRoom(3, 5));
		Assert.Equal(5, formerRoom0.GetComponent<RoomScript>().roomId);
	}

	[Fact]
	public void RoomRotationTurnsTheRoomAndFreesIt () {
		BoardManager board = OpenPlanet(4);
		RoomScript room = board.GetRoomScript(2, 3);

		// The -1 direction gives -60 degrees, read back as 300; the second call, made while the
		// room is still turning, returns false.
		Assert.Equal("true\nfalse\n", Host.Run("call \"ClassicRoom 2_3\" RoomScript Rotate -1 60", "call \"ClassicRoom 2_3\" RoomScript Rotate 1 60"));
		Assert.False(room.collider.enabled);
		Host.Run("wait 1");

		Assert.Equal(300f, room.transform.localEulerAngles.y, 3);
		Assert.False(room.isBusy);
		Assert.True(room.collider.enabled);
	}

	[Fact]
	public void SwipesLeadToTheNeighbouringRooms () {
		BoardManager board = OpenPlanet(7);
		// Each row is area, room and swipe angle, then the expected area and room; -1, -1 means
		// the swipe leads nowhere, as for room 0 of area 0 at 0 degrees and room 0 of area 2 at
		// 60.
		int[,] swipes = {
			{ 3, 6, 120, 3, 2 }, { 3, 2, 300, 3, 6 }, { 6, 4, 240, 4, 1 }, { 4, 1, 60, 6, 4 }, { 0, 2, 120, 1, 5 },
			{ 0, 4, 240, 5, 1 }, { 0, 0, 0, -1, -1 }, { 2, 0, 120, 2, 1 }, { 2, 0, 240, 2, 5 }, { 2, 0, 60, -1, -1 }
		};
		for (int k = 0; k < swipes.GetLength(0); k++) {
			Vector2 exit = board.ExitRoomFromAngle(board.GetGraphicRoom(swipes[k, 0], swipes[k, 1]), swipes[k, 2]);
			Assert.Equal(new Vector2(swipes[k, 3], swipes[k, 4]), exit);
		}
		Assert.Equal(120, board.GetAngleBetweenRooms(board.GetGraphicRoom(2, 0), board.GetGraphicRoom(2, 1)));
		// The same query made through a script call prints the Vector2 with two decimals, as its
		// ToString formats it.
		Assert.Equal("(2.00, 1.00)\n", Host.Run("call BoardManager BoardManager ExitRoomFromAngle \"ClockworkRoom 2_0\" 120"));

		// After a turn the answers follow the rooms' new numbers.
		Host.Run("call \"ClockworkArea 2\" AreaScript Rotate 1 60", "wait 1");
		// A turn does not rename objects, so these name lookups find the same two rooms as before;
		// the angle between them grows from 120 to 180, the 60 degrees the area turned, and the
		// exit at 180 now leads to room 2 of the area.
		GameObject nowRoom1 = Host.Object("ClockworkRoom 2_0");
		Assert.Equal(new Vector2(2, 2), board.ExitRoomFromAngle(nowRoom1, 180));
		Assert.Equal(180, board.GetAngleBetweenRooms(nowRoom1, Host.Object("ClockworkRoom 2_1")));
	}

	[Fact]
	public void BoardRulesWrapAndMatchDoors () {
		// Wrap adds an offset and brings the sum back into 0 to n-1: 0 - 1 gives 5, and 5 + 2 = 7
		// gives 1.
		Assert.Equal(5, BoardStructure.Wrap(0, -1, 6));
		Assert.Equal(1, BoardStructure.Wrap(5, 2, 6));
		// Doors step clockwise by 60 degrees from 90, as the slots do: 90 is door 0, 30 door 1,
		// 330 door 2, and so on.
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, new float[] { 90, 30, 330, 270, 210, 150 }.Select(BoardStructure.ExitDoorFromAngle));
		// Room 2's door types are read starting from door 2, wrapping past 5 to 0 and 1.
		Assert.Equal(new[] { 0, 4, 1, 3, 2, 4 }, Enumerable.Range(0, 6).Select(door => BoardStructure.DoorType(2, BoardStructure.Wrap(door, 2, 6))));
		Assert.Equal(-1, BoardStructure.ExitDoorId(0, 2));
		Assert.Equal(1, BoardStructure.ExitDoorId(4, 6));
		Assert.Equal(3, BoardStructure.ExitDoorId(3, 0));
	}

	[Fact]
	public void SphericalAndCartesianConvertBothWays () {
		Vector3 point = new Vector3(-1.5f, 2f, 0.5f);
		float radius, polar, elevation;
		// A point off every axis, with a negative x, goes to radius, polar angle and elevation and
		// back, and must land within 0.01 of where it started.
		BoardManager.CartesianToSpherical(point, out radius, out polar, out elevation);
		Vector3 back;
		BoardManager.SphericalToCartesian(radius, polar, elevation, out back);
		Near(point, back);
	}
}
