using UnityEngine;

public class CapHolderScript : MonoBehaviour {
} 

// End of script
