using UnityEngine;

/// <summary>
/// Base of the scripts that a scene holds once; Instance finds the scene's T.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;

	public static T Instance {
		get {
			if (instance == null)
				instance = (T) FindObjectOfType(typeof(T));
			return instance;
		}
	}
}
