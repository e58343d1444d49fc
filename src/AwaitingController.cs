/*
 * Leaves the waiting screen by loading the scene named MainMenu when OnInterruptClick is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AwaitingController : MonoBehaviour {
    public void OnInterruptClick()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
