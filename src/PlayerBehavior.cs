using UnityEngine;

/// <summary>
/// The player prefab's script; Side false is sente, true is gote.
/// </summary>
public class PlayerBehavior : MonoBehaviour {
    public bool Side;
}
