using UnityEngine;

/* Información de un área del mapa a la hora de generarlo */
public class AreaStructure {
}
