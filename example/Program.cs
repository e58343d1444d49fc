// The host's part, which the Unity player does for the game: starts a scene, runs the frame loop,
// turns typed commands into the pointer and button events that Unity would send, and prints what
// the screen would show.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds one piece of state between commands: the last hovered tile, so that the next hover can
/// send pointer-exit to it before pointer-enter goes to the new one.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each RunFrame advances one sixtieth of a second, so "frames 60" runs one second of game
    /// time.
    /// </summary>
    private const float FrameTime = 1f / 60;
    private static TileBehavior hovered;

    public static void Main(string[] args)
    {
        var scene = "MainMenu";
        // Arguments are read in pairs; a trailing flag with no value and any unknown flag are
        // skipped. For example, "--scene Awaiting --setup X" sets both values.
        for (var i = 0; i + 1 < args.Length; i += 2)
        {
            // Enum.Parse throws on a setup name that BoardSetup lacks, and it does so before any
            // scene loads.
            if (args[i] == "--setup")
                Scenes.Setup = (GameplayController.BoardSetup)Enum.Parse(typeof(GameplayController.BoardSetup), args[i + 1]);
            else if (args[i] == "--scene")
                scene = args[i + 1];
        }
        // Scenes.Build is the builder for a scene name; it is assigned before the first LoadScene
        // call.
        Engine.SceneBuilder = Scenes.Build;
        SceneManager.LoadScene(scene);
        // One frame runs before the first print, so the first screen shows the scene as it stands
        // after running once.
        Engine.RunFrame(FrameTime);
        Console.WriteLine(Screen());

        string line;
        // The loop ends when input runs out, when a line reads "quit" (surrounding spaces
        // ignored), or when the engine reports a quit request.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                var said = Execute(line);
                if (said != null)
                    Console.WriteLine(said);
            }
            catch (Exception e)
            {
                // Methods invoked through reflection throw a wrapper whose inner exception carries
                // the real message. Parse errors and missing words from Execute also land here, so
                // a bad command prints an error and the loop goes on.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            if (!Engine.QuitRequested)
                Console.WriteLine(Screen());
        }
    }

    /// <summary>
    /// Sends one command's events, then runs a frame (or the frames asked for); returns what the
    /// command itself has to say, or null.
    /// </summary>
    public static string Execute(string line)
    {
        // Runs of spaces count as one separator. A blank line leaves no words and falls through to
        // the help text.
        var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string said = null;
        var frames = 1;
        switch (words.Length == 0 ? "" : words[0])
        {
            case "tile":
                // Coordinates are 1-based, as on the printed board.
                Tile(words).OnPointerClick(new PointerEventData());
                break;
            case "hover":
                // The previous tile gets pointer-exit only while its object is still active in the
                // hierarchy.
                if (hovered != null && hovered.gameObject.activeInHierarchy)
                    hovered.OnPointerExit(new PointerEventData());
                hovered = Tile(words);
                hovered.OnPointerEnter(new PointerEventData());
                break;
            case "click":
                // Takes the first active object with exactly that name; inactive objects of the
                // same name are passed over.
                var target = Engine.Objects.FirstOrDefault(o => o.name == words[1] && o.activeInHierarchy);
                var handler = target == null ? null : target.GetComponent<IPointerClickHandler>();
                if (handler == null)
                    said = "nothing to click named " + words[1];
                else
                    handler.OnPointerClick(new PointerEventData());
                break;
            case "call":
                // A bool is passed only when a third word is given. bool.Parse accepts "true" or
                // "false" in any case; any other word throws, and Main reports it.
                said = Call(words[1], words.Length > 2 ? new object[] { bool.Parse(words[2]) } : new object[0]);
                break;
            case "frames":
                // Replaces the default of one frame; "frames 0" or a negative count runs no frame.
                frames = int.Parse(words[1]);
                break;
            case "look":
                said = Look(Tile(words));
                break;
            default:
                said = "commands: tile X Y, hover X Y, click NAME, call METHOD [true|false], frames N, look X Y, quit";
                break;
        }
        // Frames also run after help text or a failed click, so a command advances time unless it
        // threw first.
        for (var i = 0; i < frames; i++)
            Engine.RunFrame(FrameTime);
        return said;
    }

    private static TileBehavior Tile(string[] words)
    {
        // Converts the command's 1-based coordinates to the controller's 0-based ones: "tile 1 1"
        // becomes GetTile(0, 0).
        return GameplayController.Instance.GetTile(int.Parse(words[1]) - 1, int.Parse(words[2]) - 1);
    }

    /// <summary>
    /// What a Button, Toggle or EventTrigger does: calls the public method, or property setter, of
    /// that name on the scene's active behaviours.
    /// </summary>
    private static string Call(string name, object[] arguments)
    {
        var called = 0;
        // ToArray takes a copy, so an invoked method that creates or destroys objects does not
        // break the enumeration.
        foreach (var gameObject in Engine.Objects.ToArray())
        {
            foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                // Checked for each behaviour, so a call that deactivates its object stops the
                // later behaviours on that object from being called.
                if (!gameObject.activeInHierarchy || !behaviour.enabled)
                    continue;
                var type = behaviour.GetType();
                // Matches on name and parameter count only, and the first match wins. Parameter
                // types are not checked, so a mismatch throws at Invoke.
                var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments.Length);
                // A property setter is used only with exactly one argument; a get-only property
                // has no setter and is skipped.
                if (method == null && type.GetProperty(name) != null && arguments.Length == 1)
                    method = type.GetProperty(name).GetSetMethod();
                if (method == null)
                    continue;
                method.Invoke(behaviour, arguments);
                called++;
            }
        }
        // Every matching behaviour in the scene is called. Null means at least one was called.
        return called == 0 ? "nothing in the scene has " + name : null;
    }

    private static string Look(TileBehavior tile)
    {
        var renderer = tile.GetComponent<MeshRenderer>();
        // Tile coordinates are printed 1-based, matching the commands.
        var said = string.Format("tile {0},{1}: marked {2}, jump {3}, lion {4}, shown {5}, colour {6}", tile.X + 1, tile.Y + 1,
            tile.Marked, tile.MarkedForJump, tile.MarkedForLionMove, renderer.enabled, renderer.material.GetColor("_Color"));
        var piece = tile.Piece;
        if (piece == null)
            return said;
        var texture = piece.Renderer.material.GetTexture("_MainTex");
        return said + string.Format("\npiece {0}, {1}, promoted {2}, texture {3}, position {4}, rotation {5}", piece.Type, piece.Side ? "gote" : "sente",
            piece.Promoted, texture == null ? "none" : texture.name, piece.transform.position, piece.transform.rotation);
    }

    /// <summary>
    /// The board (sente upper case, gote lower case, + promoted; marks * move, ^ jump, @ lion), the
    /// active texts and panels, and where the camera and the board stand.
    /// </summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        var controllerObject = Engine.Objects.FirstOrDefault(o => o.name == "GameplayController");
        var gameplay = controllerObject == null ? null : controllerObject.GetComponent<GameplayController>();
        if (gameplay != null && gameplay.Board != null)
        {
            // Column numbers are padded to five characters and indented five spaces, matching each
            // row's 3-wide number plus two spaces.
            screen.AppendLine("     " + string.Concat(Enumerable.Range(1, gameplay.Board.Width).Select(x => x.ToString().PadRight(5))));
            for (var y = 0; y < gameplay.Board.Height; y++)
            {
                screen.Append((y + 1).ToString().PadLeft(3) + "  ");
                for (var x = 0; x < gameplay.Board.Width; x++)
                {
                    var tile = gameplay.GetTile(x, y);
                    var piece = tile.Piece;
                    // Side true is gote and prints lower case. A type with characters "AB" prints
                    // "AB" for sente; promoted on gote, it prints "+ab".
                    var cell = piece == null ? "." : (piece.Promoted ? "+" : "") + (piece.Side ? gameplay.GetPieceCharacters(piece.Type).ToLower() : gameplay.GetPieceCharacters(piece.Type).ToUpper());
                    // Only one mark is shown, checked in order: move, jump, lion. A move-marked
                    // "+ab" prints "+ab*".
                    cell += tile.Marked ? "*" : tile.MarkedForJump ? "^" : tile.MarkedForLionMove ? "@" : "";
                    // PadRight does not truncate, so a cell longer than five characters shifts the
                    // rest of its row.
                    screen.Append(cell.PadRight(5));
                }
                screen.AppendLine();
            }
        }
        // Only active objects with non-empty text are listed, and yellow text is flagged.
        foreach (var gameObject in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var text = gameObject.GetComponent<Text>();
            if (text != null && !string.IsNullOrEmpty(text.text))
                screen.AppendLine(gameObject.name + (text.color.Equals(Color.yellow) ? " (yellow)" : "") + ": " + text.text);
        }
        // Panels are found by name suffix alone, so any active object whose name ends in "Panel"
        // or "Page" is listed.
        screen.AppendLine("panels: " + string.Join(", ", Engine.Objects.Where(o => o.activeInHierarchy && (o.name.EndsWith("Panel") || o.name.EndsWith("Page"))).Select(o => o.name)));
        foreach (var name in new[] { "Main Camera", "BoardObj", "BoardSurface" })
        {
            // Takes the first object with that name, active or not.
            var gameObject = Engine.Objects.FirstOrDefault(o => o.name == name);
            if (gameObject != null)
                screen.AppendLine(name + ": position " + gameObject.transform.position + ", rotation " + gameObject.transform.rotation);
        }
        return screen.ToString();
    }
}
