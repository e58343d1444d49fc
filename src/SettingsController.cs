using UnityEngine;

/// <summary>
/// Game settings from the settings panel.
/// </summary>
public class SettingsController : MonoBehaviour {
    public static SettingsController Instance;

    /// <summary> Set by the settings panel's toggle; FlipBoard then turns the board at once. </summary>
    public bool ImmediateBoardFlipping { get; set; }

    void Awake()
    {
        Instance = this;
    }
}
