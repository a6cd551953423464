using System;
using UnityEngine;

public class RoomCoordinates{

	public int areaId;
	public int roomId;

	/// <summary>
	/// Both ids are -1 when not given.
	/// </summary>
	public RoomCoordinates(int initAreaId = -1,int initRoomId = -1){

		this.areaId = initAreaId;
		this.roomId = initRoomId;

	}

}

/* Script que engloba toda la información de una sala del mapa a la hora de generarlo*/

public class RoomStructure : UnityEngine.Object{

	public int roomId; //Posición de la sala en el array de salas
	public int areaId; //Area a la que pertenece

	/* Representación de las puertas: En la posición 0, 
	tenemos la cara que se encuentra al FRENTE u OESTE del personaje)
	En la posición 1, la que se encuentra al fondo, ESTE, en la posición
	2 la izq, NORTE, posición 3 der, SUR y en 4 y 5 las puertas UP y DOWN*/
	public bool[] doors = new bool[6];

	public string contents; //Variables a definir para otro tipo de mapas
	public bool isActive; //Si es una sala activa o no

	//Indica las caracteristicas de la sala
	public RoomStructure(int initRoomId, int initAreaId, bool[] initDoors, bool initIsActive){

		//Copiamos el array de puertas
		for (int i = 0; i < initDoors.Length; i++) {
			// An initDoors longer than 6 throws IndexOutOfRangeException. A shorter array leaves
			// the remaining doors false.
			this.doors [i] = initDoors [i];
		}

		this.isActive = initIsActive;
		this.roomId = initRoomId;
		this.areaId = initAreaId;
			
	}

	//Función que rota las puertas de la sala
	public void Rotate(int sense){

		bool lastDoor;

		// Sense 1 moves each door one slot up and slot 5 wraps to 0. Any other value moves them
		// down. The cycle runs over all six slots, including 4 and 5.
		if (sense == 1) { //Giro a la der

			lastDoor = this.doors [5]; //Guardamos la ultima puerta
			for (int i = 5; i > 0; i--) {
				this.doors [i] = this.doors [i - 1]; //Rotamos el resto de puertas
			}
			this.doors [0] = lastDoor;

		}else{ // Giro a la izq

			lastDoor = this.doors [0]; 
			for (int i = 0; i < 5; i++) {
				this.doors [i] = this.doors [i + 1]; 
			}
			this.doors [5] = lastDoor;

		}

	}
}
