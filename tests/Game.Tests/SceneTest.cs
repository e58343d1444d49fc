using System;
using System.IO;
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene and sends the example's commands; coordinates are 1-based, as the
/// commands and the tile label take them.
/// </summary>
public abstract class SceneTest
{
    protected static GameplayController Game { get { return GameplayController.Instance; } }

    protected static void Load(GameplayController.BoardSetup setup = GameplayController.BoardSetup.Standart, string scene = "MainMenu")
    {
        GameplayController.Style = GameplayController.PieceStyle.Kanjii;
        Engine.QuitRequested = false;
        Scenes.Setup = setup;
        Engine.SceneBuilder = Scenes.Build;
        SceneManager.LoadScene(scene);
        Engine.RunFrame(1f / 60);
    }

    protected static void Start(GameplayController.BoardSetup setup = GameplayController.BoardSetup.Standart)
    {
        Load(setup);
        Do("call OnHotseatClick");
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Assert.Null(Program.Execute(command));
    }

    /// <summary> What the commands print to the console. </summary>
    protected static string Output(params string[] commands)
    {
        return Captured(() => Do(commands));
    }

    /// <summary> Starts the example as the README does, with the input typed in. </summary>
    protected static string RunProgram(string input, params string[] args)
    {
        Console.SetIn(new StringReader(input));
        return Captured(() => Program.Main(args));
    }

    private static string Captured(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static GameObject Find(string name)
    {
        return Engine.Objects.First(o => o.name == name);
    }

    protected static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static TileBehavior Tile(int x, int y)
    {
        return Game.GetTile(x - 1, y - 1);
    }

    protected static PieceBehavior PieceAt(int x, int y)
    {
        return Tile(x, y).Piece;
    }

    protected static Cell CellAt(int x, int y)
    {
        return Tile(x, y).Cell;
    }

    /// <summary> Adds a piece after the setup and recounts every cell, as a turn does. </summary>
    protected static PieceBehavior Place(int x, int y, bool side, PieceType type, bool promoted = false)
    {
        Game.CreatePiece(x - 1, y - 1, side, type, promoted);
        Game.UpdateCellsEx();
        return PieceAt(x, y);
    }

    protected static void AssertNear(float expected, float actual)
    {
        Assert.InRange(actual, expected - 0.01f, expected + 0.01f);
    }
}
