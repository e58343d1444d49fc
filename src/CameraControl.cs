/*
 * Publishes the most recently awakened instance through the static Instance field.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
    public static CameraControl Instance;

    void Awake()
    {
        Instance = this;
    }

	void Update () {
		
	}
}
