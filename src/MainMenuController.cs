using Assets.Internal;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// The main menu: starts a game and brings the player back to the menu.
/// </summary>
public class MainMenuController : MonoBehaviour {
    public static MainMenuController Instance;

    public GameObject MenuPanel;

    void Awake()
    {
        Instance = this;
    }

    public void OnHotseatClick()
    {
        StaticSettings.CurrentGameType = GameType.Hotseat;
        MenuPanel.SetActive(false);
        GameplayController.Instance.Init();
    }

    public void BackToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public static void ShowAd()
    {
        Advertisement.Show();
    }
}
