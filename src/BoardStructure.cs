using UnityEngine;

/// <summary>
/// The board's rules. Door d of a hexagon faces the polar angle 90 - 60d degrees in the XZ plane,
/// the direction in which PopulateUFHO places ring room d and outer area d; 6 is the centre.
/// </summary>
public class BoardStructure {

	// value + delta wrapped into 0..size-1, negatives too: Wrap(0, -1, 6) gives 5.
	public static int Wrap(int value, int delta, int size) {
		return ((value + delta) % size + size) % size;
	}

	public static int OppositeDoor(int door) {
		return Wrap(door, 3, 6);
	}

	/// <summary>
	/// How door "door" of the ring piece at position id leads: 0 outwards, 1 towards piece id+1,
	/// 2 towards piece id-1, 3 inwards to the centre, 4 out between the neighbours.
	/// </summary>
	public static int DoorType(int id, int door) {
		switch (Wrap(door, -id, 6)) {
			case 0: return 0;
			case 2: return 1;
			case 4: return 2;
			case 3: return 3;
			default: return 4;
		}
	}

	// The side of outer area areaId that faces "door" borders another outer area.
	public static bool ConnectedAreaSide(int areaId, int door) {
		int doorType = DoorType(areaId, door);
		return doorType == 1 || doorType == 2;
	}

	// The door whose direction is nearest to the polar angle, in degrees: 90 gives 0, 30 gives 1.
	public static int ExitDoorFromAngle(float angle) {
		return Wrap(Mathf.RoundToInt((90 - angle) / 60), 0, 6);
	}

	// The start room's door towards the target room, or -1 when they don't touch.
	public static int ExitDoorId(int startRoomId, int targetRoomId) {
		if (startRoomId == 6)
			return targetRoomId;
		if (targetRoomId == 6)
			return OppositeDoor(startRoomId);
		if (targetRoomId == Wrap(startRoomId, 1, 6))
			return Wrap(startRoomId, 2, 6);
		if (targetRoomId == Wrap(startRoomId, -1, 6))
			return Wrap(startRoomId, 4, 6);
		if (targetRoomId == OppositeDoor(startRoomId))
			return startRoomId;
		return -1;
	}
}
