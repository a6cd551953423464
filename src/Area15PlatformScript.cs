using UnityEngine;

public class Area15PlatformScript : MonoBehaviour {	
} 

// End of script
