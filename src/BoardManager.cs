/*
 * Builds and queries the 3D board of a level. On Awake it picks a layout and a prefab family from
 * levelName, reads the layout XML from Resources, and instantiates one area prefab per area node
 * and one room prefab per room node, each chosen by its open/closed door pattern. Areas are laid
 * out on a circle under the scene object named UFHO, and rooms on a smaller circle inside each
 * area, with id 6 at the centre in both cases. The getters reach rooms and areas through the
 * graphicAreas table and the AreaScript and RoomScript components, and ExitRoomFromAngle turns a
 * swipe angle into the area and room it leads to.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

public class BoardManager : MonoBehaviour {
	private List<GameObject> characters = new List<GameObject>();
	/// <summary>
	/// Indexed by areaId, 0 to 6, and filled by PopulateUFHO; every getter that takes an areaId
	/// reads from here.
	/// </summary>
	private GameObject[] graphicAreas = new GameObject[7];
	/// <summary>
	/// Chooses the family of area, room and texture resources, for example "Classic" gives
	/// "Prefabs/UFHO/ClassicRoom..." names.
	/// </summary>
	private string prefabPrefix;
	
	private BoardStructure realBoardStructure;
	
	private int animationsPlaying;

	private List<RoomCoordinates> initialPwupCoords = new List<RoomCoordinates>();
	private RoomCoordinates initialGemCoords;
	
	private GameObject UFHO;
	
	public string levelName;
	public string boardLayout;
	
	private GameObject turnSpotlight;
	private GameObject movementArrow;
	private GameObject cortexLink;
	private GameObject noConnectionMarker;
	private GameObject characterHighlighter;
	
	private GameObject roomBlockPrefab;
	private GameObject areaBlockPrefab;
	private GameObject loopholePrefab;
	private GameObject gemPrefab;
	
	private GameObject goooTrailUnitPrefab;
	private GameObject effectCloudPrefab;
	private GameObject powerupPrefab;
	
	public BoardManager() {
		
	}
	
	// Use this for initialization
	public void Awake() {
		
		// Must be found before PopulateUFHO runs, since every built area is parented to it.
		UFHO = GameObject.Find("UFHO");
		
		// Any value set on boardLayout before Awake is replaced here, so only levelName decides
		// the layout file.
		boardLayout = "Classic";
		
		if (levelName == "DownedUFHO") {
			boardLayout = "DownedUFHO";
		}
		
		// Initialize the board in a certain level
		switch (levelName) {
					
			case "VRRoom":
				prefabPrefix = "Laser";
				break;
			case "CommanderPalace":
				prefabPrefix = "Clockwork";
				break;
			default:
				prefabPrefix = "Classic";
				break;
		}
		
	    PopulateUFHO();
	}
	
	public AreaScript GetAreaScript(GameObject graphicArea) {
		return (AreaScript)graphicArea.GetComponent("AreaScript");
	}
	
	public AreaScript GetAreaScript(int areaId) {
		return (AreaScript)graphicAreas[areaId].GetComponent("AreaScript");
	}
	
	public RoomScript GetRoomScript(GameObject graphicRoom) {
		return (RoomScript)graphicRoom.GetComponent("RoomScript");
	}
	public RoomScript GetRoomScript(int areaId, int roomId) {
		return (RoomScript)((AreaScript)graphicAreas[areaId].GetComponent("AreaScript")).graphicRooms[roomId].GetComponent("RoomScript");
	}
	
	/// <summary>
	/// Works only while the character is parented directly under its room object.
	/// </summary>
	public RoomScript GetCharactersRoomScript(int playerId) {
		return(RoomScript)GetCharacter(playerId).transform.parent.GetComponent("RoomScript");
	}
	
	public AreaScript GetCharactersArea(int playerId) {
		// Assumes the hierarchy character, then room, then area, as built by PopulateUFHO.
		return (AreaScript) GetCharacter(playerId).transform.parent.parent.GetComponent("AreaScript");
	}
	
	public GameObject GetGraphicRoom(int areaId, int roomId) {
		return ((AreaScript)graphicAreas[areaId].GetComponent("AreaScript")).graphicRooms[roomId];
	}
	
	public GameObject GetGemRoom() {
		return null;
	}
	
	public RoomScript GetGemRoomScript() {
		return GetRoomScript(GetGemRoom());
	}
	
	public GameObject GetGraphicArea(int areaId) {
		return graphicAreas[areaId];
	}
	
	public GameObject GetCharacter(int playerId) {
		return characters[playerId];
	}
	
	public GameObject GetCharacterRoot(int playerId) {
		// Returns the object of the first SkinnedMeshRenderer found in the character's hierarchy.
		return characters[playerId].GetComponentInChildren<SkinnedMeshRenderer>().gameObject;
	}
	
	// Conversion functions between coordinates
	public static void CartesianToSpherical(Vector3 cartCoords, out float outRadius, out float outPolar, out float outElevation) {
	    // Avoids dividing by zero in the Atan below.
	    if(cartCoords.x == 0f) cartCoords.x = Mathf.Epsilon;
	    outRadius = Mathf.Sqrt((cartCoords.x*cartCoords.x) + (cartCoords.y*cartCoords.y) + (cartCoords.z*cartCoords.z));
	    outPolar = Mathf.Atan(cartCoords.z/cartCoords.x);
	    // Atan only covers -90 to 90 degrees, so points with negative x are turned half a turn;
	    // for (-1, 0, 0) the polar angle becomes 0 + PI.
	    if(cartCoords.x < 0f) outPolar += Mathf.PI;
	    outElevation = Mathf.Asin(cartCoords.y/outRadius);
	}
	
	public static void SphericalToCartesian(float radius, float polar, float elevation, out Vector3 outCart) {
	    // Polar is measured in the xz plane from +x toward +z, and elevation up from that plane
	    // toward +y.
	    float a = radius * Mathf.Cos(elevation);
	    outCart.x = a * Mathf.Cos(polar);
	    outCart.y = radius * Mathf.Sin(elevation);
	    outCart.z = a * Mathf.Sin(polar);
	}
	
	// Useful get functions
	public int GetAngleBetweenRooms(GameObject startingRoom, GameObject targetRoom) {	
		RoomScript start = GetRoomScript(startingRoom);
		RoomScript target = GetRoomScript(targetRoom);
		int targetDoor = BoardStructure.ExitDoorId(start.roomId, target.roomId);

		// Doors are spaced 60 degrees apart, so exit door 2 gives 120 degrees.
		return targetDoor * 60;
	}
	
	public Vector2 ExitRoomFromAngle(GameObject startingRoom, float angle) {	
		RoomScript start = GetRoomScript(startingRoom);
		
		// The two steps give (90 - angle) mod 360 for angles from 0 to 360: angle 0 becomes 90,
		// angle 90 becomes 0.
		float properAngle = (360 - angle) % 360;
		properAngle = (properAngle + 450) % 360;
		
		int exitingDoor = BoardStructure.ExitDoorFromAngle(properAngle);
		
		// A result of (-1, -1) means the swipe leads off the board or through a closed side.
		int newRoom = -1;
		int newArea = -1;
		
		// Exiting globally 1st case
		if (start.roomId == 6) {
			newRoom = exitingDoor;
			newArea = start.areaId;
		}
		// Entering globally
		else if (start.roomId == BoardStructure.OppositeDoor(exitingDoor)) {
			newRoom = 6;
			newArea = start.areaId;
		}
		// Exiting globally 2nd case
		else if (start.roomId == exitingDoor) {
			// From global to local
			if (start.areaId == 6) {
				newRoom = BoardStructure.OppositeDoor(start.roomId);
				newArea = start.roomId;
			}
			// From pivot back towards global
			else if (start.roomId == BoardStructure.OppositeDoor(start.areaId)) {
				newRoom = BoardStructure.OppositeDoor(start.roomId);
				newArea = 6;
			}
			// From inside someone else to Area
			else if (BoardStructure.ConnectedAreaSide(start.areaId, exitingDoor)) {

				newRoom = BoardStructure.OppositeDoor(start.roomId);
                // Door type 1 steps to the next area id and type 2 to the previous one, through
                // BoardStructure.Wrap with 6 areas.
                int doorType = BoardStructure.DoorType(start.areaId, start.roomId);
                
                if (doorType == 1) {
                    newArea = BoardStructure.Wrap(start.areaId, 1, 6);
                }
                else if (doorType == 2) {
                    newArea = BoardStructure.Wrap(start.areaId, -1, 6);
                }
                else {
                    Debug.LogError("Swipe mistake: Room was supposed to be pointing externally!");
                }
	
			}
			// We're outside
			else {
				newArea = -1;
				newRoom = -1;
			}
		}
		else {
			newArea = start.areaId;
			
			// Moving sideways within the area: type 1 steps to the next room id, type 2 to the
			// previous, and type 4 leads nowhere.
			int doorType = BoardStructure.DoorType(start.roomId, exitingDoor);
			
			if (doorType == 1) {
				newRoom = BoardStructure.Wrap(start.roomId, 1, 6);
			}
			else if (doorType == 2) {
				newRoom = BoardStructure.Wrap(start.roomId, -1, 6);
			}
			else if (doorType == 4) {
				newArea = -1;
				newRoom = -1;
			}
			else {
                Debug.LogError("Swipe mistake: Room was supposed to be pointing internally!");
			}
		}
		
		return new Vector2(newArea, newRoom);
	}
	
	public void PopulateUFHO() {
		
		float earthRadius = 8.72f;
		float moonRadius = 2.61f;
		
		List<bool> areasActive = new List<bool>();
		
		// The layout is read from a TextAsset under Resources/Layouts named after boardLayout.
		TextAsset asset = (TextAsset)Resources.Load("Layouts/" + boardLayout);
		 
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(asset.text);
		 
		XmlNode docRoot = doc.DocumentElement;
		XmlNodeList areaNodes = docRoot.SelectNodes("area");
		
		int areaId = 0;
		int roomId = 0;
		int doorCount = 0;
		
		AreaStructure[] areas = new AreaStructure[7];
		
		foreach (XmlNode areaNode in areaNodes) {
			
			doorCount = 0;
			
			bool[] doors = new bool[6];
			string doorString = string.Empty;
			// Each bigDoor adds a 1 or 0 in document order, so open, closed, open gives "101" and
			// the area prefab name ends in that string.
			foreach(XmlNode bigDoor in areaNode.SelectNodes("bigDoor")) {
				if (bigDoor.Attributes.GetNamedItem("open").InnerText == "true") {
					doorString += "1";
					doors[doorCount] = true;
				}
				else {
					doorString += "0";
					doors[doorCount] = false;
				}
				doorCount++;
			}
			
			bool active = (areaNode.Attributes.GetNamedItem("active").InnerText == "true");

			
			// Every area is created at the origin and only moved once its rooms are attached.
			GameObject area = Instantiate(Resources.Load("Prefabs/UFHO/" + prefabPrefix + "Area" + doorString), new Vector3(0,0), Quaternion.identity) as GameObject;
			area.name = prefabPrefix + "Area " + areaId;
			
			graphicAreas[areaId] = area;
			GetAreaScript(area).areaId = areaId;
			area.SetActive(active);
			
			areasActive.Add(active);
			
			roomId = 0;
			RoomStructure[] rooms = new RoomStructure[7];
			
			foreach(XmlNode roomNode in areaNode.SelectNodes("room")) {			
				
				doorCount = 0;
				
				bool[] roomDoors = new bool[6];
				string roomDoorString = string.Empty;
				foreach(XmlNode door in roomNode.SelectNodes("door")) {
					if (door.Attributes.GetNamedItem("open").InnerText == "true") {
						roomDoorString += "1";
						roomDoors[doorCount] = true;
					}
					else {
						roomDoorString += "0";
						roomDoors[doorCount] = false;
					}
					doorCount++;
				}
								
				bool roomActive = (roomNode.Attributes.GetNamedItem("active").InnerText == "true");
				
				
				GameObject newRoom = Instantiate(Resources.Load("Prefabs/UFHO/" + prefabPrefix + "Room" + roomDoorString), new Vector3(0,0), Quaternion.identity) as GameObject;
				newRoom.name = prefabPrefix + "Room " + areaId + "_" + roomId;
				
				// Room texture variants 0 to 5 are picked at random, except for the Laser family.
				if (prefabPrefix != "Laser") {
					// Random texture!
					int randomized = Random.Range(0, 6);
					Texture2D texture = Resources.Load("Textures/UFHOElements/" + prefabPrefix + "Room" + randomized, typeof(Texture2D)) as Texture2D;
					
					newRoom.transform.FindChild("Walls").renderer.material.SetTexture("_MainTex", texture);
				}
				
				newRoom.SetActive(roomActive);
				   
				Vector3 roomPosition = new Vector3();
				// Room ids step 60 degrees clockwise from +z: room 0 lands at (0, 2.61) in x and
				// z, room 1 at about (2.26, 1.31).
				SphericalToCartesian(moonRadius, Mathf.Deg2Rad*(((-roomId*60) + 90)), 0, out roomPosition);
				roomPosition[1] = 0.05f;
				
				// Room 6 is the centre room, so it is placed at the area's middle.
				if (roomId == 6) {
					roomPosition[0] = roomPosition[2] = 0f;
				}
				
				// The room is offset while its area still sits at the origin; assigning the parent
				// keeps that world position, so the later area move carries the room along.
				newRoom.transform.Translate(roomPosition);
				newRoom.transform.parent = area.transform;
				// Rooms are registered by their order in the XML, so the n-th room node gets
				// roomId n.
				GetAreaScript(area).graphicRooms[roomId] = newRoom;
				GetRoomScript(newRoom).roomId = roomId;
				GetRoomScript(newRoom).areaId = areaId;
				
				roomId++;
				
			}
			
			Vector3 areaPosition = new Vector3();
			// Areas use the same 60-degree layout on the larger 8.72 radius, and area 6 sits at
			// the centre.
			SphericalToCartesian(earthRadius, Mathf.Deg2Rad*(((-areaId*60) + 90)), 0, out areaPosition);
			areaPosition[1] = 0.1f;
			
			if (areaId == 6) {
				areaPosition[0] = areaPosition[2] = 0f;
			}

			area.transform.Translate(areaPosition);
			
			area.transform.parent = UFHO.transform;
			areaId++;
		}
	}
	
}
