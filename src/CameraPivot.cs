/*
 * Spins the object about its y axis. Drag amounts from StateManager.OnDragCamera turn it directly
 * and reset the automatic speed. After four seconds without a drag, Update turns it in direction,
 * gaining 0.8 degrees per second each second up to 4, reached after 5 seconds.
 */
using UnityEngine;

public class CameraPivot : MonoBehaviour {
    /// <summary>
    /// Each value is used as the sign of the automatic turn.
    /// </summary>
    public enum Directions {
        Right = -1,
        Left = 1
    }

	public Directions direction = Directions.Left;
	private float cameraSpeed = 0.0f;
	private float maxCameraSpeed = 4f;
    private float lastDraggedTime;
	
	void Start () {
        lastDraggedTime = Time.time;
	}

    void OnEnable() {
        // Subscribing only while enabled keeps the static event from calling a disabled or
        // destroyed pivot.
        StateManager.OnDragCamera += HandleOnDragCamera;
    }

    void OnDisable() {
        StateManager.OnDragCamera -= HandleOnDragCamera;
    }

    void HandleOnDragCamera (float amount)
    {
        transform.Rotate(0, amount * Time.deltaTime * 5f, 0);
        lastDraggedTime = Time.time;
        cameraSpeed = 0f;
    }
	
	void Update () {
        if (Time.time >= (lastDraggedTime + 4f)) {
            if (cameraSpeed <= maxCameraSpeed) {
                cameraSpeed += Time.deltaTime * 0.8f;

                if (cameraSpeed > maxCameraSpeed)
                    cameraSpeed = maxCameraSpeed;
            }

            transform.Rotate(0, Time.deltaTime * cameraSpeed * (int)direction, 0);
        }
    }
} 
