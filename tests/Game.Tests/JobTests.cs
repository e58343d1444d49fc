/*
 * Plays the game end to end through its scene. Each test loads a scene or starts a game, then
 * sends text commands through Do: "tile x y" clicks a tile, "hover x y" points at one, "call Name
 * args" invokes a member and "frames n" runs the frame loop. It then checks labels, cells, pieces
 * and the static selection state. Coordinates are file then rank; sente starts on the high ranks
 * and moves toward rank 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Internal;
using Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, through the example's scene and commands.
/// </summary>
public class JobTests : SceneTest
{
    [Fact]
    public void HotseatStartLaysBothArmies()
    {
        Load();
        Do("call OnHotseatClick");

        Assert.False(Find("MenuPanel").activeSelf);
        var pieces = Game.Board.Cells.Cast<Cell>().Where(c => c.Piece != null).ToList();
        // Each army has 46 pieces.
        Assert.Equal(46, pieces.Count(c => !c.Piece.Side));
        Assert.Equal(46, pieces.Count(c => c.Piece.Side));
        Assert.Equal("Sente's turn", Text("TurnSideText"));
        Assert.Equal("Game state : In process", Text("GameStateText"));
        Assert.Equal("Move count : 0", Text("MoveCounterText"));
        Assert.Equal("Half-move count : 0", Text("HalfMoveCounterText"));
        Assert.Equal("Sente royal count : 1", Text("SenteRoyalCounterText"));
        Assert.Equal("Gote royal count : 1", Text("GoteRoyalCounterText"));
        Assert.Equal(Find("SenteStartPoint").transform.position, Find("Player(Clone)").transform.position);
    }

    [Fact]
    public void HoverShowsTileAndPiece()
    {
        Start();
        // Sente's lance on 1,12 has one friendly guard and no attacker.
        Do("hover 1 12");
        Assert.Equal("1,12", Text("TileInfoText"));
        Assert.Equal("Attackers : 0", Text("AttackersText"));
        Assert.Equal("Protectors : 1", Text("ProtectorsText"));
        Assert.Equal("Sente Lance", Text("CurrentPieceLabelText"));

        // Side true is gote and the last argument promotes, so the label names the promoted form.
        Place(6, 6, true, PieceType.Pawn, true);
        Do("hover 6 6");
        Assert.Equal("Gote Tokin(promoted Pawn)", Text("CurrentPieceLabelText"));

        Tile(6, 6).OnPointerExit(new PointerEventData());
        Assert.Null(Text("TileInfoText"));
    }

    [Fact]
    public void SelectingMarksMovesAndTogglesOff()
    {
        Start();
        // Selecting turns the piece label yellow and marks the pawn's step; clicking the same
        // piece again drops both the selection and the marks.
        Do("tile 2 9");
        Assert.Same(PieceAt(2, 9), PieceBehavior.CurrentSelectedPiece);
        Assert.Equal(Color.yellow, Find("CurrentPieceLabelText").GetComponent<Text>().color);
        Assert.True(Tile(2, 8).Marked);

        Do("tile 2 9");
        Assert.Null(PieceBehavior.CurrentSelectedPiece);
        Assert.False(Tile(2, 8).Marked);

        Do("tile 2 4", "tile 6 6");
        Assert.Null(PieceBehavior.CurrentSelectedPiece);

        // The kirin on 7,11 marks its jump to 9,11; picking the placed lion instead clears that
        // mark and shows the lion's one-step and two-step targets.
        Do("tile 7 11");
        Assert.True(Tile(9, 11).MarkedForJump);
        Place(6, 6, false, PieceType.Lion);
        Do("tile 6 6");
        Assert.False(Tile(9, 11).MarkedForJump);
        Assert.True(Tile(6, 5).MarkedForLionMove);
        Assert.True(Tile(6, 4).MarkedForJump);
    }

    [Fact]
    public void MovePassesTheTurn()
    {
        Start();
        // 3,7 is no target of this pawn, so that click keeps it selected.
        Do("tile 2 9", "tile 3 7");
        Assert.Same(PieceAt(2, 9), PieceBehavior.CurrentSelectedPiece);

        Do("tile 2 8");
        Assert.Null(PieceAt(2, 9));
        Assert.Equal(PieceType.Pawn, PieceAt(2, 8).Type);
        Assert.Equal(PieceType.Pawn, CellAt(2, 8).Piece.Type);
        Assert.Null(CellAt(2, 9).Piece);
        Assert.False(Tile(2, 8).Marked);
        Assert.Null(PieceBehavior.CurrentSelectedPiece);
        Assert.Equal("Gote's turn", Text("TurnSideText"));
        // Half-moves count each move; the move count rises only after gote's reply.
        Assert.Equal("Half-move count : 1", Text("HalfMoveCounterText"));
        Assert.Equal("Move count : 0", Text("MoveCounterText"));

        Do("tile 2 4", "tile 2 5");
        Assert.Equal("Move count : 1", Text("MoveCounterText"));
    }

    [Fact]
    public void TakingTheLastKingEndsTheGame()
    {
        // Sente's piece on 12,12 takes the lion on 11,11, which goes to SenteStorage and is moved
        // to within 0.01 of the storage point.
        Start(GameplayController.BoardSetup.Debug);
        var lion = PieceAt(11, 11);
        Do("tile 12 12", "tile 11 11");
        Assert.Contains(lion, Game.SenteStorage);
        Assert.InRange(Vector3.Distance(Find("SenteStoragePoint").transform.position, lion.transform.position), 0, 0.01f);
        Assert.Equal("Game state : In process", Text("GameStateText"));

        // Gote takes that piece, sente's last royal, so the count drops to 0 and sente is
        // defeated.
        Do("tile 10 10", "tile 11 11");
        Assert.Equal("Sente royal count : 0", Text("SenteRoyalCounterText"));
        Assert.Equal("Game state : Ended", Text("GameStateText"));
        Assert.True(Find("EndGamePanel").activeSelf);
        Assert.Equal("Sente", Text("DefeatedSideText"));
        Assert.Equal("Gote", Text("VictorySideText"));

        Do("click EndGamePanel");
        Assert.False(Find("EndGamePanel").activeSelf);
        Do("call ShowEndGameDialog true", "call OnEndGamePanelOkClick");
        Assert.False(Find("EndGamePanel").activeSelf);
    }

    [Fact]
    public void PromotionWaitsForTheAnswer()
    {
        Start(GameplayController.BoardSetup.Lion8);
        var elephant = Place(5, 5, false, PieceType.DrunkElephant);
        var pawn = Place(7, 8, true, PieceType.Pawn);
        // Reaching 5,4 opens the promotion panel, and the turn waits on the answer; a tile click
        // meanwhile leaves nothing selected.
        Do("tile 5 5", "tile 5 4");
        Assert.True(Find("PromotionPanel").activeSelf);
        Assert.False(Game.TurnSide);
        Do("tile 5 4");
        Assert.Null(PieceBehavior.CurrentSelectedPiece);

        // Accepting updates both the piece object and the cell: the elephant becomes a royal
        // Prince with eight move cells from 5,4, and the turn passes.
        Do("call OnPromote");
        Assert.False(Find("PromotionPanel").activeSelf);
        Assert.True(elephant.Promoted);
        Assert.True(CellAt(5, 4).Piece.Promoted);
        Assert.Equal("Prince", elephant.PromotedName.Get(Language.English));
        Assert.Equal("Sente royal count : 1", Text("SenteRoyalCounterText"));
        Assert.Equal(8, elephant.CurrentMoveCells.Count);
        Assert.Equal("Gote's turn", Text("TurnSideText"));

        Do("tile 7 8", "tile 7 9", "call OnUnpromote");
        Assert.False(pawn.Promoted);
        Assert.Equal("Sente's turn", Text("TurnSideText"));
    }

    [Fact]
    public void LionStepsTwiceAndReturns()
    {
        Start(GameplayController.BoardSetup.Lion8);
        var lion = Place(6, 6, false, PieceType.Lion);
        var gold = Place(6, 5, true, PieceType.GoldGeneral);
        // The lion's first step puts the gold in storage at once, yet the move stays open: the
        // lion stays selected, both tiles are marked and it is still sente's turn.
        Do("tile 6 6", "tile 6 5");
        Assert.True(PieceBehavior.LionMoveOneProcess);
        Assert.Same(lion, PieceBehavior.CurrentSelectedPiece);
        Assert.Contains(gold, Game.SenteStorage);
        Assert.True(Tile(6, 6).Marked);
        Assert.True(Tile(6, 5).Marked);
        Assert.False(Game.TurnSide);

        // Stepping back onto the start tile ends the move there, resets the lion-move state and
        // passes the turn.
        Do("tile 6 6");
        Assert.Same(lion, PieceAt(6, 6));
        Assert.Null(PieceAt(6, 5));
        Assert.False(PieceBehavior.LionMoveOneProcess);
        Assert.Equal(0, PieceBehavior.LionMoveCounter);
        Assert.Equal("Gote's turn", Text("TurnSideText"));

        // With the turn set back to sente, the promoted dragon horse gets a lion step to 3,8 and a
        // jump to 3,7 straight ahead.
        Game.TurnSide = false;
        var falcon = Place(3, 9, false, PieceType.DragonHorse, true);
        Do("tile 3 9");
        Assert.True(Tile(3, 8).MarkedForLionMove);
        Assert.True(Tile(3, 7).MarkedForJump);
        Do("tile 3 8", "tile 3 7");
        Assert.Same(falcon, PieceAt(3, 7));

        Game.TurnSide = false;
        var eagle = Place(9, 9, false, PieceType.DragonKing, true);
        // After the diagonal first step to 10,8, only 11,7, further along that diagonal, is
        // marked, not 8,7.
        Do("tile 9 9", "tile 10 8");
        Assert.True(Tile(11, 7).Marked);
        Assert.False(Tile(8, 7).Marked);
        Do("tile 11 7");
        Assert.Same(eagle, PieceAt(11, 7));
    }

    [Fact]
    public void KirinJumpsOverAPiece()
    {
        Start();
        // The piece on 7,10 marks a two-rank jump; the kirin's jump leaves the blind tiger on 8,11
        // in place.
        Do("tile 7 10");
        Assert.True(Tile(7, 8).MarkedForJump);
        Do("tile 7 11");
        Assert.True(Tile(9, 11).MarkedForJump);
        Do("tile 9 11");
        Assert.Equal(PieceType.Kirin, PieceAt(9, 11).Type);
        Assert.Equal(PieceType.BlindTiger, PieceAt(8, 11).Type);
        Assert.Equal("Gote's turn", Text("TurnSideText"));
    }

    [Fact]
    public void NewGameResetsEverything()
    {
        Start();
        var taken = Place(2, 8, true, PieceType.Pawn);
        Do("tile 2 9", "tile 2 8");
        Assert.Single(Game.SenteStorage);

        // A new game prints the ad notice, empties storage, destroys the taken piece's object and
        // lays the start position again with counters reset.
        var output = Output("call OnNewGameClick");
        Assert.Contains("Advertisement shown", output);
        Assert.Empty(Game.SenteStorage);
        Assert.DoesNotContain(taken.gameObject, Engine.Objects);
        Assert.Null(PieceAt(2, 8));
        Assert.Equal(PieceType.Pawn, PieceAt(2, 9).Type);
        Assert.Equal("Sente's turn", Text("TurnSideText"));
        Assert.Equal("Half-move count : 0", Text("HalfMoveCounterText"));
        Assert.Equal("Sente royal count : 1", Text("SenteRoyalCounterText"));
        Assert.Equal("Gote royal count : 1", Text("GoteRoyalCounterText"));
    }

    [Fact]
    public void MenuButtonAsksBeforeLeaving()
    {
        Start();
        Do("call OnOpenGameMenu");
        Assert.True(Find("ExitQuestPanel").activeSelf);
        Do("call OnContinueGameProcess");
        Assert.False(Find("ExitQuestPanel").activeSelf);

        // Interrupting returns to the main menu and drops the board.
        Do("call OnOpenGameMenu", "call OnInterruptGameProcess");
        Assert.True(Find("MenuPanel").activeSelf);
        Assert.Null(Game.Board);
    }

    [Fact]
    public void FlipTurnsTheBoard()
    {
        Start();
        var corner = Tile(1, 1).transform.position;
        // Right after the click the board has turned about 10°, since 0.087 is near sin 5°, the y
        // term of such a turn; after 40 frames |y| is 1, a half turn, which negates the corner
        // tile's x and z.
        Do("call OnFlipClick");
        AssertNear(0.087f, Find("BoardObj").transform.rotation.y);
        Do("frames 40");
        AssertNear(1, Math.Abs(Find("BoardObj").transform.rotation.y));
        AssertNear(-corner.x, Tile(1, 1).transform.position.x);
        AssertNear(-corner.z, Tile(1, 1).transform.position.z);
        Assert.True(Game.Flipped);

        // Immediate flipping turns the board surface a half turn about z at once and clears the
        // flipped flag.
        Do("call ImmediateBoardFlipping true", "call OnFlipClick");
        AssertNear(1, Math.Abs(Find("BoardSurface").transform.localRotation.z));
        Assert.False(Game.Flipped);
    }

    [Fact]
    public void StyleRetexturesThePieces()
    {
        Start();
        Assert.Equal("LanceTexture", PieceAt(1, 12).Renderer.material.GetTexture("_MainTex").name);
        // After one switch every piece's texture name ends in Texture2; a second switch brings
        // back the first style.
        Do("call OnChangePieceTypeClick");
        foreach (var cell in Game.Board.Cells)
        {
            if (cell.Piece != null)
                Assert.EndsWith("Texture2", cell.Piece.Behavior.Renderer.material.GetTexture("_MainTex").name);
        }
        Assert.Equal("LanceTexture2", PieceAt(1, 12).Renderer.material.GetTexture("_MainTex").name);
        Do("call OnChangePieceTypeClick");
        Assert.Equal("KingTexture", PieceAt(7, 12).Renderer.material.GetTexture("_MainTex").name);
    }

    [Fact]
    public void LanguageRewritesTheLabels()
    {
        Start();
        var labels = TranslateController.Instance.Entries.Select(e => e.Value.GetComponent<Text>()).ToList();
        var english = labels.Select(l => l.text).ToList();
        Do("call OnChangeLanguageRuClick");
        Assert.All(labels, l => Assert.DoesNotContain(l.text, english));
        Assert.Equal("Меню", Text("LabelUIMenu"));
        Assert.Equal("Язык", Text("LabelUILanguage"));
        Assert.Equal("Поражение", Text("LabelUIDefeated"));
        Assert.Equal("Королевские фигуры сентэ : ", Text("LabelUISenteRoyal"));
        // Texts the game writes itself, such as piece names and counters, follow the language too.
        Do("hover 1 12");
        Assert.Equal("Сентэ Стрелка", Text("CurrentPieceLabelText"));
        Do("tile 2 9", "tile 2 8");
        Assert.Equal("Кол-во ходов : 0", Text("MoveCounterText"));

        Do("call OnChangeLanguageEnClick");
        Assert.Equal("Menu", Text("LabelUIMenu"));
    }

    [Fact]
    public void CameraButtonsMoveWithinLimits()
    {
        Start();
        var camera = Find("Main Camera").transform;
        // 29 frames forward leave the camera at z −110 + 50; 60 frames of zoom leave its height
        // between 25 and 26.7.
        Do("call OnCameraForwardDown", "frames 29", "call OnCameraForwardUp");
        AssertNear(-110 + 50, camera.position.z);

        Do("call OnCameraZoomInDown", "frames 60", "call OnCameraZoomInUp");
        Assert.InRange(camera.position.y, 25, 26.7f);

        var start = camera.rotation;
        // 60 frames of pitch up turn the camera 45° up from its start, compared on the rotation's
        // x term.
        Do("call OnCameraPitchUp_Down", "frames 60", "call OnCameraPitchUp_Up");
        AssertNear((start * Quaternion.Euler(-45, 0, 0)).x, camera.rotation.x);
    }

    [Fact]
    public void PanelsSlideShowAndHide()
    {
        Start();
        var info = Find("InfoPanel").transform;
        var x = info.position.x;
        // Two clicks and 30 frames leave the info panel 300 units left of where it began.
        Do("call OnShowInfoClick", "call OnShowInfoClick", "frames 30");
        AssertNear(x - 300, info.position.x);

        Do("call OnShowSettingsClick");
        Assert.True(Find("SettingsPanel").activeSelf);
        Do("call OnShowSettingsClick");
        Assert.False(Find("SettingsPanel").activeSelf);

        var top = Find("TopPanel").transform;
        var y = top.position.y;
        // Hiding slides the top panel up 160 units in 30 frames; showing brings it back.
        Do("call OnHideTopPanel", "frames 30");
        AssertNear(y + 160, top.position.y);
        Do("call OnShowTopPanel", "frames 30");
        AssertNear(y, top.position.y);

        Assert.Contains("enabled", Output("call OnSwitch3DMode true"));
        Assert.Contains("disabled", Output("call OnSwitch3DMode false"));
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
        // Quitting sets the host's quit flag, and the later hotseat command never starts a game.
        var output = RunProgram("call OnGameExitClick\ncall OnHotseatClick\n");
        Assert.True(Engine.QuitRequested);
        Assert.DoesNotContain("Game state : In process", output);
    }

    [Fact]
    public void WaitingScreenCyclesDotsAndInterrupts()
    {
        Load(scene: "Awaiting");
        // Every 31 frames the dots label steps on: empty, one dot, then two dots.
        Do("frames 31");
        Assert.Equal("", Text("AwaitingDots"));
        Do("frames 31");
        Assert.Equal(".", Text("AwaitingDots"));
        Do("frames 31");
        Assert.Equal("..", Text("AwaitingDots"));

        Do("call OnInterruptClick");
        Assert.True(Find("MenuPanel").activeSelf);
    }

    [Fact]
    public void SetupOptionLaysThePracticePosition()
    {
        // The Lion6 setup lays seven pieces with a promoted kirin on 10,8, which the printout
        // marks +kr.
        var output = RunProgram("call OnHotseatClick\n", "--setup", "Lion6");
        Assert.Equal(PieceType.Kirin, PieceAt(10, 8).Type);
        Assert.True(PieceAt(10, 8).Promoted);
        Assert.Contains("+kr", output);
        Assert.Equal(7, Game.Board.Cells.Cast<Cell>().Count(c => c.Piece != null));
    }

    [Fact]
    public void AIPrefersTheHeaviestCapture()
    {
        var rook = new Cell(0, 0, new Piece(PieceType.Rook, false, false, null));
        var empty = new Cell(1, 0, null);
        var pawn = new Cell(2, 0, new Piece(PieceType.Pawn, true, false, null));
        var gold = new Cell(3, 0, new Piece(PieceType.GoldGeneral, true, false, null));
        var moves = new List<Move> { new Move(rook, empty), new Move(rook, pawn), new Move(rook, gold) };
        // The gold capture wins over the pawn capture and the quiet move, so gold weighs more than
        // pawn.
        Assert.Same(gold, AI.FindBestMove(false, moves).Dest);

        // With no capture, any given move may be returned, so only membership is checked.
        var quiet = new List<Move> { new Move(rook, empty), new Move(rook, new Cell(4, 0, null)) };
        Assert.Contains(AI.FindBestMove(false, quiet), quiet);
    }
}
