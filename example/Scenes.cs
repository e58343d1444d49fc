// The host's part, which the Unity editor does for the game: builds its two scenes in code, the
// objects and the Inspector's references as the editor holds them. The art is missing: each
// texture is a blank placeholder named after its field.
using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.Internal;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary> GameplayController.Setup as set in the Inspector. </summary>
    public static GameplayController.BoardSetup Setup = GameplayController.BoardSetup.Standart;

    /// <summary>
    /// Any name other than "Awaiting" builds the main scene.
    /// </summary>
    public static void Build(string name)
    {
        // The canvas is made first, for both scenes.
        var canvas = Make("Canvas", null, true).gameObject;
        if (name == "Awaiting")
        {
            // The Awaiting scene holds only its controller and the dots label, and returns before
            // anything else is built.
            new GameObject("AwaitingController").AddComponent<AwaitingController>();
            Label("AwaitingDots", canvas).gameObject.AddComponent<AwaitingDotsController>();
            return;
        }

        var textures = new GameObject("TextureController").AddComponent<TextureController>();
        // DeclaredOnly leaves out inherited fields. Each public instance field gets a 1x1 texture
        // named after it, so Look's texture name shows which field a piece uses.
        foreach (var field in typeof(TextureController).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            field.SetValue(textures, new Texture2D(1, 1) { name = field.Name });
        }
        new GameObject("SettingsController").AddComponent<SettingsController>();

        // Prefabs are assets, not objects of the scene.
        var tilePrefab = new GameObject("Tile");
        tilePrefab.AddComponent<TileBehavior>();
        tilePrefab.AddComponent<MeshRenderer>().enabled = false;
        var piecePrefab = new GameObject("Piece");
        piecePrefab.AddComponent<PieceBehavior>();
        piecePrefab.AddComponent<MeshRenderer>();
        var playerPrefab = new GameObject("Player");
        playerPrefab.AddComponent<PlayerBehavior>();
        // Removing the prefabs from Engine.Objects keeps them out of Screen, Call and click, while
        // GameplayController still holds them as templates.
        Engine.Objects.RemoveAll(o => o == tilePrefab || o == piecePrefab || o == playerPrefab);

        var board = new GameObject("BoardObj");
        // The camera starts at the same spot as SenteStartPoint and is tilted 40 degrees about the
        // x axis.
        var camera = Point("Main Camera", null, 0, 90, -110);
        camera.transform.rotation = Quaternion.Euler(40, 0, 0);
        camera.AddComponent<CameraControl>();

        // TopPanel and InfoPanel start active at fixed positions; the other panels start inactive.
        var top = Make("TopPanel", canvas, true);
        top.position = new Vector3(0, 1000, 0);
        var info = Make("InfoPanel", canvas, true);
        info.position = new Vector3(1900, 500, 0);
        var settings = Make("SettingsPanel", canvas, false);
        var exitQuest = Make("ExitQuestPanel", canvas, false).gameObject;
        var endGame = Make("EndGamePanel", canvas, false).gameObject;
        endGame.AddComponent<CloseOnClickBehavior>();

        var ui = new GameObject("UIController").AddComponent<UIController>();
        ui.TopPanel = top;
        ui.InfoPanel = info;
        ui.SettingsPanel = settings;
        ui.ExitQuestPanel = exitQuest;
        ui.PromotionPanel = Make("PromotionPanel", canvas, false).gameObject;
        ui.EndGamePanel = endGame;
        ui.TileInfoText = Label("TileInfoText", info.gameObject);
        ui.ProtectorsText = Label("ProtectorsText", info.gameObject);
        ui.AttackersText = Label("AttackersText", info.gameObject);
        ui.GameStateText = Label("GameStateText", info.gameObject);
        ui.DefeatedSideText = Label("DefeatedSideText", endGame);
        ui.VictorySideText = Label("VictorySideText", endGame);

        var gameplayObject = new GameObject("GameplayController");
        // GameplayController sits under BoardObj, as do the board surface and the two storage
        // points.
        gameplayObject.transform.parent = board.transform;
        // The board's centre is at the origin: tiles lie toward negative x and z from here.
        gameplayObject.transform.position = new Vector3(47.166f, 0, 62.148f);
        var gameplay = gameplayObject.AddComponent<GameplayController>();
        // Program sets Scenes.Setup from "--setup" before the scene loads, so the chosen layout
        // arrives here.
        gameplay.Setup = Setup;
        gameplay.BoardObj = board;
        gameplay.BoardSurface = Point("BoardSurface", board, 0, 0, 0);
        gameplay.TilePrefab = tilePrefab;
        gameplay.PiecePrefab = piecePrefab;
        gameplay.PlayerPrefab = playerPrefab;
        gameplay.SenteStartPoint = Point("SenteStartPoint", null, 0, 90, -110);
        // GoteStartPoint mirrors SenteStartPoint across z = 0.
        gameplay.GoteStartPoint = Point("GoteStartPoint", null, 0, 90, 110);
        // The storage points mirror each other through the origin, at the height of 1.1 that
        // pieces stand above the board.
        gameplay.SenteStoragePoint = Point("SenteStoragePoint", board, 60, 1.1f, -40);
        gameplay.GoteStoragePoint = Point("GoteStoragePoint", board, -60, 1.1f, 40);
        gameplay.CentralCamera = camera;
        gameplay.CurrentPieceLabelText = Label("CurrentPieceLabelText", info.gameObject);
        gameplay.TurnSideText = Label("TurnSideText", info.gameObject);
        gameplay.MoveCounterText = Label("MoveCounterText", info.gameObject);
        gameplay.HalfMoveCounterText = Label("HalfMoveCounterText", info.gameObject);
        gameplay.SenteRoyalCounterText = Label("SenteRoyalCounterText", info.gameObject);
        gameplay.GoteRoyalCounterText = Label("GoteRoyalCounterText", info.gameObject);
        gameplay.ConnectionPanel = Make("ConnectionPanel", canvas, false).gameObject;
        gameplay.ConnectionString = Label("ConnectionString", gameplay.ConnectionPanel);
        gameplay.SearchingGamePage = Make("SearchingGamePage", canvas, false).gameObject;
        gameplay.PlayerNameAtSearchingPage = Label("PlayerNameAtSearchingPage", gameplay.SearchingGamePage);

        var menu = new GameObject("MainMenuController").AddComponent<MainMenuController>();
        // MenuPanel starts active, so the main scene opens on the menu.
        menu.MenuPanel = Make("MenuPanel", canvas, true).gameObject;

        // One label per key, on the panel that shows it; the labels hold their English text.
        var panelOf = new Dictionary<StringKey, GameObject>
        {
            { StringKey.UILanguage, settings.gameObject }, { StringKey.UILangEn, settings.gameObject }, { StringKey.UILangRu, settings.gameObject },
            { StringKey.UIBack, exitQuest }, { StringKey.UIBackQuestion, exitQuest }, { StringKey.UIYes, exitQuest }, { StringKey.UINo, exitQuest },
            { StringKey.UIDefeated, endGame }, { StringKey.UIVictory, endGame },
            { StringKey.UIMenu, top.gameObject }, { StringKey.UISettings, top.gameObject }, { StringKey.UIInfo, top.gameObject },
            { StringKey.UIFlip, top.gameObject }, { StringKey.UIHide, top.gameObject }
        };
        var translate = new GameObject("TranslateController").AddComponent<TranslateController>();
        // Every StringKey gets a label named "Label" plus the key, so UIYes becomes LabelUIYes on
        // ExitQuestPanel. Keys missing from panelOf go on InfoPanel.
        foreach (StringKey key in Enum.GetValues(typeof(StringKey)))
        {
            var panel = panelOf.ContainsKey(key) ? panelOf[key] : info.gameObject;
            translate.Entries.Add(new ObjectEntry { Key = key, Value = Label("Label" + key, panel).gameObject });
        }
        // Runs after every entry has been added, so each label receives its text.
        translate.ChangeLanguage(Language.English);
    }

    /// <summary>
    /// Every object made here gets a RectTransform. It is deactivated after parenting, so the
    /// active labels on an inactive panel still fail activeInHierarchy and stay off the screen.
    /// </summary>
    private static RectTransform Make(string name, GameObject parent, bool active)
    {
        var gameObject = new GameObject(name);
        var rect = gameObject.AddComponent<RectTransform>();
        if (parent != null)
        {
            rect.parent = parent.transform;
        }
        gameObject.SetActive(active);
        return rect;
    }

    /// <summary>
    /// Labels are always made active; their visibility depends on their parent panel.
    /// </summary>
    private static Text Label(string name, GameObject parent)
    {
        return Make(name, parent, true).gameObject.AddComponent<Text>();
    }

    private static GameObject Point(string name, GameObject parent, float x, float y, float z)
    {
        var point = new GameObject(name);
        if (parent != null)
        {
            point.transform.parent = parent.transform;
        }
        // Set after parenting, and transform.position is the world position, so the given
        // coordinates are world coordinates, not offsets from the parent.
        point.transform.position = new Vector3(x, y, z);
        return point;
    }
}
