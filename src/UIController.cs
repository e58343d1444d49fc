/*
 * Singleton screen controller that turns UI buttons into camera motion, panel animations, dialogs
 * and calls into the gameplay, menu and language controllers. Camera buttons only set down/up
 * flags; Update polls them each frame and moves or pitches the camera, rejecting steps that leave
 * fixed bounds. Info and top panels slide in a coroutine, while settings, exit, promotion and
 * end-game panels are switched on and off. PromotionDialogShowed stays true between
 * ShowPromotionPanel and either promotion answer, and tiles read it to block moves. Instance is
 * set in Awake.
 */
using Assets.Internal;
using Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable key/object pair, so a string key can be matched to a scene object in the Inspector.
/// </summary>
[Serializable]
public class ObjectEntry
{
    public StringKey Key;
    public GameObject Value;
}

public class UIController : MonoBehaviour {

    /// <summary>
    /// Tells OnEndPanelMove which panel finished sliding; only Info has an effect.
    /// </summary>
    private enum PanelType {
        Settings,
        Info,
        Top
    }

    #region bools
    public RectTransform TopPanel;
    public RectTransform InfoPanel;
    public RectTransform SettingsPanel;

    /// <summary>
    /// infoPanelMoveProc is true while the info panel slides and blocks further toggles until
    /// OnEndPanelMove clears it.
    /// </summary>
    private bool infoPanelShowed;
    private bool infoPanelMoveProc;
    private bool settingsPanelShowed;

    /// <summary>
    /// Each flag is true between a button's down and up events; Update reads them every frame.
    /// </summary>
    private bool zoomInClick;
    private bool pitchUpClick;
    private bool pitchDownClick;
    private bool zoomOutClick;

    private bool forwardClick;
    private bool backwardClick;
    private bool leftClick;
    private bool rightClick;

    /// <summary>
    /// Accumulated camera pitch in degrees, kept within -45 to 0 by CameraPitchUpdate.
    /// </summary>
    private float pitch = 0;
    #endregion

    #region ui objects
    public GameObject ExitQuestPanel;
    public GameObject PromotionPanel;
    #endregion

    #region objects
    public Text TileInfoText;
    public Text ProtectorsText;
    public Text AttackersText;
    public Text GameStateText;

    public GameObject EndGamePanel;
    public Text DefeatedSideText;
    public Text VictorySideText;

    #endregion

    #region click events
    /// <summary>
    /// Down handlers set a flag and Up handlers clear it, so holding a button keeps the camera
    /// moving.
    /// </summary>
    public void OnCameraZoomInDown () {
        zoomInClick = true;
    }

    public void OnCameraZoomInUp() {
        zoomInClick = false;
    }

    public void OnCameraPitchUp_Down() {
        pitchUpClick = true;
    }

    public void OnCameraPitchUp_Up() {
        pitchUpClick = false;
    }

    public void OnCameraPitchDown_Down() {
        pitchDownClick = true;
    }

    public void OnCameraPitchDown_Up() {
        pitchDownClick = false;
    }

    public void OnCameraZoomOutDown() {
        zoomOutClick = true;
    }

    public void OnCameraZoomOutUp() {
        zoomOutClick = false;
    }

    public void OnCameraForwardDown() {
        forwardClick = true;
    }

    public void OnCameraForwardUp() {
        forwardClick = false;
    }

    public void OnCameraBackwardDown() {
        backwardClick = true;
    }

    public void OnCameraBackwardUp() {
        backwardClick = false;
    }

    public void OnCameraLeftDown() {
        leftClick = true;
    }

    public void OnCameraLeftUp() {
        leftClick = false;
    }

    public void OnCameraRightDown() {
        rightClick = true;
    }

    public void OnCameraRightUp() {
        rightClick = false;
    }
    #endregion

    #region camera methods
    /// <summary>
    /// Rotates the camera about its local X axis by step and adds step to pitch. A step past a
    /// limit is undone and pitch clamped: at -45 a step of -1 gives -46, so pitch is set to -45 and
    /// the old rotation restored.
    /// </summary>
    private void CameraPitchUpdate(float step) {
        Quaternion prevRot = CameraControl.Instance.transform.rotation;
        CameraControl.Instance.transform.Rotate ( new Vector3 ( step, 0, 0 ) );
        pitch += step;

        if (pitch < -45) {
            pitch = -45;
            CameraControl.Instance.transform.rotation = prevRot;
            return;
        }
        if (pitch > 0) {
            pitch = 0;
            CameraControl.Instance.transform.rotation = prevRot;
            return;
        }
    }

    /// <summary>
    /// Moves the camera by v. For the player on side true, x and z are negated so buttons match the
    /// flipped view; with transform true, v is then turned by the board rotation. Zoom passes
    /// false, keeping the move along world Y.
    /// </summary>
    private void CameraInputUpdate(Vector3 v, bool transform = true) {
        GameObject board = GameplayController.Instance.BoardObj;
        if (GameplayController.Instance.You != null) {
            if (GameplayController.Instance.You.Side == true) {
                v = new Vector3 ( v.x * -1, v.y, v.z * -1 );
            }
        }
        if (transform)
            v = board.transform.rotation * v;
        // The whole step is undone if the result leaves x -80..80, y 25..150 or z -150..150, so
        // the camera stops up to one step short of a bound instead of being clamped to it.
        Vector3 prevPos =  CameraControl.Instance.transform.position;
        CameraControl.Instance.transform.position += v;
        Vector3 nextPos = CameraControl.Instance.transform.position;

        if (nextPos.x < -80) {
            CameraControl.Instance.transform.position = prevPos;
            return;
        }
        if (nextPos.x > 80) {
            CameraControl.Instance.transform.position = prevPos;
            return;
        }

        if (nextPos.y < 25) {
            CameraControl.Instance.transform.position = prevPos;
            return;
        }
        if (nextPos.y > 150) {
            CameraControl.Instance.transform.position = prevPos;
            return;
        }

        if (nextPos.z < -150) {
            CameraControl.Instance.transform.position = prevPos;
            return;
        }
        if (nextPos.z > 150) {
            CameraControl.Instance.transform.position = prevPos;
            return;
        }
    }
    #endregion

    #region UI methods
    /// <summary>
    /// A state not listed leaves str null, giving "Game state : " with nothing after it.
    /// </summary>
    public void SetGameState(GameplayController.GameState state) {
        string str = null;
        switch (state) {
            case GameplayController.GameState.Normal: {
                    str = "In process";
                    break;
                }
            case GameplayController.GameState.Ended: {
                    str = "Ended";
                    break;
                }
            case GameplayController.GameState.NotReady: {
                    str = "Not ready";
                    break;
                }
        }

        GameStateText.text = "Game state : " + str;
    }

    public void SetProtectors(int count) {
        ProtectorsText.text = "Protectors : " + count.ToString();
    }

    public void SetAttackers(int count) {
        AttackersText.text = "Attackers : " + count.ToString();
    }

    /// <summary>
    /// Moves the top panel 160 units up from where it is now; OnShowTopPanel moves it down by the
    /// same amount, so each call is relative to the current position.
    /// </summary>
    public void OnHideTopPanel() {
        StartCoroutine(MovePanel(TopPanel, PanelType.Top, new Vector3 ( TopPanel.position.x, TopPanel.position.y + 160, TopPanel.position.z )));
    }

    public void OnShowTopPanel() {
        StartCoroutine(MovePanel(TopPanel, PanelType.Top, new Vector3(TopPanel.position.x, TopPanel.position.y - 160, TopPanel.position.z)));
    }

    /// <summary>
    /// winSide true marks Sente defeated and Gote victorious; false gives the reverse.
    /// </summary>
    internal void UpdateEndGameText( bool winSide ) {
        Language lang =  TranslateController.Instance.CurrentLanguage;
        if (winSide) {
            DefeatedSideText.text = Assets.Internal.Strings.UISente.Get(lang);
            VictorySideText.text = Assets.Internal.Strings.UIGote.Get(lang);
        } else {
            DefeatedSideText.text = Assets.Internal.Strings.UIGote.Get(lang);
            VictorySideText.text = Assets.Internal.Strings.UISente.Get(lang);
        }
    }

    public void ShowEndGameDialog(bool winSide) {
        UpdateEndGameText(winSide);
        EndGamePanel.SetActive(true);
    }

    public void OnEndGamePanelOkClick() {
        EndGamePanel.SetActive(false);
    }

    public void OnOpenGameMenu() {
        ExitQuestPanel.SetActive ( true );
    }

    public void OnContinueGameProcess() {
        ExitQuestPanel.SetActive ( false );
    }

    /// <summary>
    /// Closes the question panel before going back to the main menu.
    /// </summary>
    public void OnInterruptGameProcess() {
        ExitQuestPanel.SetActive ( false );
        MainMenuController.Instance.BackToMainMenu ();
    }

    /// <summary>
    /// Hides the top panel, shows an ad, then restarts the game.
    /// </summary>
    public void OnNewGameClick() {
        OnHideTopPanel();
        MainMenuController.ShowAd();
        GameplayController.Instance.Restart();
    }

    public void OnGameExitClick() {
        Application.Quit();
    }

    public void OnChangeLanguageEnClick() {
        TranslateController.Instance.ChangeLanguage(Language.English);
    }

    /// <summary>
    /// True while the promotion panel is open; TileBehavior skips selection and moves while it is
    /// set. Both answers clear it after calling into the gameplay controller.
    /// </summary>
    internal bool PromotionDialogShowed { get; set; }

    internal void ShowPromotionPanel() {
        PromotionDialogShowed = true;
        PromotionPanel.SetActive ( true );
    }

    public void OnPromote() {
        GameplayController.Instance.PromoteSelected ();
        PromotionPanel.SetActive ( false );
        PromotionDialogShowed = false;
    }

    public void OnUnpromote() {
        GameplayController.Instance.CancelPromotion ();
        PromotionPanel.SetActive ( false );
        PromotionDialogShowed = false;
    }

    public void OnChangeLanguageRuClick() {
        TranslateController.Instance.ChangeLanguage(Language.Russian);
    }

    public void OnFlipClick() {
        GameplayController.Instance.FlipBoard();
    }

    public void OnChangePieceTypeClick() {
        GameplayController.Instance.ChangeStyle ();
    }

    /// <summary>
    /// Only logs the toggle state.
    /// </summary>
    public void OnSwitch3DMode(bool check3D) {
        if (check3D) {
            Debug.Log("enabled");
        } else {
            Debug.Log("disabled");
        }
    }
    #endregion

    #region panels management
    /// <summary>
    /// Ignored while the info panel is moving. Showing slides it 300 units left, hiding 300 units
    /// right.
    /// </summary>
    public void OnShowInfoClick() {
        if (infoPanelMoveProc) return;

        infoPanelShowed = !infoPanelShowed;
        infoPanelMoveProc = true;
        ShowInfoPanel(infoPanelShowed);
    }

    /// <summary>
    /// The settings panel is toggled by activation, without animation.
    /// </summary>
    public void OnShowSettingsClick() {
        settingsPanelShowed = !settingsPanelShowed;
        ShowSettingsPanel(settingsPanelShowed);
    }

    private void ShowSettingsPanel(bool show) {
        if (show) {
            SettingsPanel.gameObject.SetActive(true);
        } else {
            SettingsPanel.gameObject.SetActive(false);
        }
    }

    private void ShowInfoPanel(bool show) {
        if (show) {
            StartCoroutine(MovePanel(InfoPanel, PanelType.Info, new Vector3(InfoPanel.transform.position.x - 300, InfoPanel.transform.position.y, InfoPanel.transform.position.z)));
        } else {
            StartCoroutine(MovePanel(InfoPanel, PanelType.Info, new Vector3(InfoPanel.transform.position.x + 300, InfoPanel.transform.position.y, InfoPanel.transform.position.z)));
        }
    }

    /// <summary>
    /// t is the distance covered from the start position and grows by 1000 units per second;
    /// MoveTowards stops at dest, so a 300-unit move takes about 0.3 s. The coroutine ends once
    /// within 0.1 of dest and reports the panel type.
    /// </summary>
    IEnumerator MovePanel( RectTransform panel, PanelType type, Vector3 dest ) {
        Vector3 start = panel.position;
        float t = 0;
        float step = 1000f;
        while (true) {
            Vector3 v = Vector3.MoveTowards ( start, dest, t );
            panel.position = v;
            if (Vector3.Distance ( panel.position, dest ) <= 0.1f) {
                OnEndPanelMove ( type );
                yield break;
            }

            t += step * Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// Only the info panel clears its in-motion flag here.
    /// </summary>
    private void OnEndPanelMove(PanelType type) {
        switch (type) {
            case PanelType.Info: {
                    infoPanelMoveProc = false;
                    break;
                }
        }
    }

    #endregion

    /// <summary>
    /// Within each pair only the first held button acts: pitch up over pitch down, forward over
    /// backward, left over right, zoom in over zoom out. Moves are 100 units per second scaled by
    /// deltaTime; pitch changes by one degree per frame.
    /// </summary>
    private void Update() {
        #region camera updating
        if (pitchUpClick) {
            CameraPitchUpdate(-1f);
        } else if (pitchDownClick) {
            CameraPitchUpdate(1f);
        }

        if (forwardClick) {
            CameraInputUpdate(new Vector3(0, 0, 100 * Time.deltaTime));
        } else if (backwardClick) {
            CameraInputUpdate(new Vector3(0, 0, -100 * Time.deltaTime));
        }

        if (leftClick) {
            CameraInputUpdate(new Vector3(-100*Time.deltaTime, 0, 0));
        } else if (rightClick) {
            CameraInputUpdate(new Vector3(100*Time.deltaTime, 0, 0));
        }

        if(zoomInClick) {
            CameraInputUpdate(new Vector3(0, -100 * Time.deltaTime, 0), false);
        } else if(zoomOutClick) {
            CameraInputUpdate(new Vector3(0, 100 * Time.deltaTime, 0), false);
        }
        #endregion
    }
    /// <summary>
    /// Set to the latest instance in Awake; TileBehavior reaches the UI text fields and promotion
    /// flag through it.
    /// </summary>
    public static UIController Instance;

    private void Awake() {
        Instance = this;
    }
}
