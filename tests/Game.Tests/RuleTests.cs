/*
 * Checks the game rules by driving the scene from SceneTest. Each test starts a Lion8 or Debug
 * board and adds pieces with Place, which takes 1-based coordinates and recounts every cell. It
 * then plays moves with "tile x y" commands through Do and checks a piece's cell lists, the UI
 * texts or TurnSide. The generator theory turns a spec string (Expected) and the piece's cells
 * (Offsets) into sorted offsets from the 0-based centre (5,5) and compares them. The AI test
 * builds Cells and Moves directly, with no scene.
 */
using System.Collections.Generic;
using System.Linq;
using Core;
using Xunit;

/// <summary>
/// The rules the jobs rest on: each generator's moves, slider lines, the lion-capture rules, the
/// promotion zone and the end of the game.
/// </summary>
public class RuleTests : SceneTest
{
    /// <summary>
    /// The eight one-cell steps. Slides8 below has the same directions as slides.
    /// </summary>
    private const string Steps8 = "-1,-1 0,-1 1,-1 -1,0 1,0 -1,1 0,1 1,1";
    private const string Slides8 = "-1,-1* 0,-1* 1,-1* -1,0* 1,0* -1,1* 0,1* 1,1*";
    /// <summary>
    /// The eight adjacent cells go in the lion list ("l"), and the sixteen cells two away go in the
    /// jump list ("j").
    /// </summary>
    private const string Lion = "l-1,-1 l0,-1 l1,-1 l-1,0 l1,0 l-1,1 l0,1 l1,1 j-2,-2 j-1,-2 j0,-2 j1,-2 j2,-2 j-2,-1 j2,-1 j-2,0 j2,0 j-2,1 j2,1 j-2,2 j-1,2 j0,2 j1,2 j2,2";
    /// <summary>
    /// Steps8 without 0,1, so there is no straight step back.
    /// </summary>
    private const string Elephant = "0,-1 -1,-1 1,-1 -1,0 1,0 -1,1 1,1";

    /// <summary>
    /// Expected cells as sente sees them (dy -1 is forward): "dx,dy" one cell, "dx,dy*" a slide
    /// to the edge, with "j" or "l" before it for the jump or the lion list. Gote's are turned
    /// round.
    /// </summary>
    [Theory]
    [InlineData(PieceType.Lance, false, "0,-1*")]
    [InlineData(PieceType.Lance, true, "0,-1* 0,1* -1,-1* 1,-1*")]
    [InlineData(PieceType.FerociousLeopard, false, "-1,-1 0,-1 1,-1 -1,1 0,1 1,1")]
    [InlineData(PieceType.FerociousLeopard, true, "-1,-1* 1,-1* -1,1* 1,1*")]
    [InlineData(PieceType.CopperGeneral, false, "0,-1 0,1 -1,-1 1,-1")]
    [InlineData(PieceType.CopperGeneral, true, "-1,0* 1,0* 0,-1 0,1")]
    [InlineData(PieceType.SilverGeneral, false, "-1,-1 1,-1 -1,1 1,1 0,-1")]
    [InlineData(PieceType.SilverGeneral, true, "0,-1* 0,1* -1,0 1,0")]
    [InlineData(PieceType.GoldGeneral, false, "0,-1 0,1 -1,0 1,0 -1,-1 1,-1")]
    [InlineData(PieceType.GoldGeneral, true, "0,-1* 0,1* -1,0* 1,0*")]
    [InlineData(PieceType.King, false, Steps8)]
    [InlineData(PieceType.DrunkElephant, false, Elephant)]
    [InlineData(PieceType.DrunkElephant, true, Steps8)]
    [InlineData(PieceType.ReverseChariot, false, "0,-1* 0,1*")]
    [InlineData(PieceType.ReverseChariot, true, "0,-1* 0,1* -1,1* 1,1*")]
    [InlineData(PieceType.Bishop, false, "-1,-1* 1,-1* -1,1* 1,1*")]
    [InlineData(PieceType.Bishop, true, "-1,-1* 1,-1* -1,1* 1,1* 0,-1 0,1 -1,0 1,0")]
    [InlineData(PieceType.BlindTiger, false, "-1,0 1,0 -1,-1 1,-1 -1,1 1,1 0,1")]
    [InlineData(PieceType.BlindTiger, true, "0,-1* 0,1* -1,-1 -1,0 -1,1 1,-1 1,0 1,1")]
    [InlineData(PieceType.Kirin, false, "-1,-1 1,-1 -1,1 1,1 j0,-2 j0,2 j-2,0 j2,0")]
    [InlineData(PieceType.Kirin, true, Lion)]
    [InlineData(PieceType.Phoenix, false, "0,-1 0,1 -1,0 1,0 j-2,-2 j2,-2 j-2,2 j2,2")]
    [InlineData(PieceType.Phoenix, true, Slides8)]
    [InlineData(PieceType.SideMover, false, "0,-1 0,1 -1,0* 1,0*")]
    [InlineData(PieceType.SideMover, true, "-1,-1* 1,-1* -1,1* 1,1* -1,0* 1,0*")]
    [InlineData(PieceType.VerticalMover, false, "-1,0 1,0 0,-1* 0,1*")]
    [InlineData(PieceType.VerticalMover, true, "-1,-1* 1,-1* -1,1* 1,1* 0,-1* 0,1*")]
    [InlineData(PieceType.Rook, false, "0,-1* 0,1* -1,0* 1,0*")]
    [InlineData(PieceType.Rook, true, "0,-1* 0,1* -1,0* 1,0* -1,-1 1,-1 -1,1 1,1")]
    [InlineData(PieceType.DragonHorse, false, "-1,-1* 1,-1* -1,1* 1,1* 0,-1 0,1 -1,0 1,0")]
    [InlineData(PieceType.DragonHorse, true, "-1,-1* 1,-1* -1,1* 1,1* -1,0* 1,0* 0,1* l0,-1 j0,-2")]
    [InlineData(PieceType.DragonKing, false, "0,-1* 0,1* -1,0* 1,0* -1,-1 1,-1 -1,1 1,1")]
    [InlineData(PieceType.DragonKing, true, "-1,1* 1,1* 0,-1* 0,1* -1,0* 1,0* l-1,-1 l1,-1 j-2,-2 j2,-2")]
    [InlineData(PieceType.Lion, false, Lion)]
    [InlineData(PieceType.Queen, false, Slides8)]
    [InlineData(PieceType.Pawn, false, "0,-1")]
    [InlineData(PieceType.Pawn, true, "0,-1 0,1 -1,0 1,0 -1,-1 1,-1")]
    [InlineData(PieceType.GoBetween, false, "0,-1 0,1")]
    [InlineData(PieceType.GoBetween, true, Elephant)]
    public void GeneratorMovesOnAnEmptyBoard(PieceType type, bool promoted, string expected)
    {
        // Runs each case for sente (false) and for gote (true). The game restarts each time so a
        // piece from the first pass is not on the board in the second.
        foreach (var side in new[] { false, true })
        {
            Start(GameplayController.BoardSetup.Lion8);
            // 1-based (6,6) is the 0-based centre (5,5) that Expected and Offsets measure from.
            // For example, a sente lance "0,-1*" reaches y 4 to 0, which is five cells, and a gote
            // lance reaches y 6 to 11, which is six cells.
            var piece = Place(6, 6, side, type, promoted);
            // One spec covers all three lists: tokens with no prefix go to move cells, "j" tokens
            // to jump cells and "l" tokens to lion cells.
            Assert.Equal(Expected(expected, "", side), Offsets(piece.CurrentMoveCells));
            Assert.Equal(Expected(expected, "j", side), Offsets(piece.CurrentJumpCells));
            Assert.Equal(Expected(expected, "l", side), Offsets(piece.CurrentLionCells));
        }
    }

    [Fact]
    public void SliderTakesOnceThenOnlyProtectsAndStopsAtOwnPiece()
    {
        Start(GameplayController.BoardSetup.Lion8);
        // Sente slides toward smaller y, so the rook passes (6,8) and (6,7) and can take the gote
        // pawn at (6,6).
        var rook = Place(6, 9, false, PieceType.Rook);
        Place(6, 11, false, PieceType.Pawn);
        Place(6, 6, true, PieceType.Pawn);
        Place(6, 4, true, PieceType.GoldGeneral);

        Assert.Contains(CellAt(6, 6), rook.CurrentMoveCells);
        Assert.DoesNotContain(CellAt(6, 5), rook.CurrentMoveCells);
        // Past the first enemy the line only protects, and it runs on up to and including the gote
        // gold at (6,4). The order of the list is checked too.
        Assert.Equal(new[] { CellAt(6, 5), CellAt(6, 4) }, rook.CurrentProtectedCells);
        Assert.Contains(CellAt(6, 10), rook.CurrentMoveCells);
        // Backward, (6,10) is a move, and the sente pawn at (6,11) ends the line as a directly
        // protected cell.
        Assert.Equal(new[] { CellAt(6, 11) }, rook.CurrentDirectProtectedCells);
    }

    [Fact]
    public void ProtectedLionTwoSquaresOffCannotBeJumped()
    {
        Start(GameplayController.BoardSetup.Lion8);
        var lion = Place(6, 9, false, PieceType.Lion);
        // The gote gold at (6,6) guards this lion two cells in front of the sente lion, so the
        // jump is refused.
        Place(6, 7, true, PieceType.Lion);
        Place(6, 6, true, PieceType.GoldGeneral);
        // This lion is two cells off, at offset (-2,+2), and nothing guards it, so the jump is
        // allowed.
        Place(4, 11, true, PieceType.Lion);

        Assert.DoesNotContain(CellAt(6, 7), lion.CurrentJumpCells);
        Assert.Contains(CellAt(4, 11), lion.CurrentJumpCells);
    }

    [Fact]
    public void AfterALionIsTakenByANonLionOnlyALionTakesALion()
    {
        Start(GameplayController.BoardSetup.Lion8);
        // The sente rook slides over the empty (3,8) and (3,7) and takes the gote lion with a
        // piece that is not a lion.
        Place(3, 9, false, PieceType.Rook);
        Place(3, 6, true, PieceType.Lion);
        Place(8, 8, false, PieceType.Lion);
        var gold = Place(8, 7, true, PieceType.GoldGeneral);
        var lion = Place(8, 6, true, PieceType.Lion);
        // Before that capture, the gote gold can take the sente lion.
        Assert.Contains(CellAt(8, 8), gold.CurrentMoveCells);

        Do("tile 3 9", "tile 3 6");
        Assert.True(Game.TurnSide);
        // After the capture it is gote's turn, and the gold's move cells and its moves both leave
        // out the lion.
        Assert.DoesNotContain(CellAt(8, 8), gold.CurrentMoveCells);
        Assert.DoesNotContain(Tile(8, 8), gold.CurrentMoves);
        // The gote lion can still jump to (8,8), two cells away.
        Assert.Contains(CellAt(8, 8), lion.CurrentJumpCells);
    }

    /// <summary>
    /// A lion line-attacked and protected can be taken by the second step only after the first
    /// took a piece other than a pawn or a go-between.
    /// </summary>
    [Theory]
    [InlineData(PieceType.Unknown, false)]
    [InlineData(PieceType.Pawn, false)]
    [InlineData(PieceType.GoldGeneral, true)]
    public void SecondStepTakesAGuardedLionOnlyAfterACapture(PieceType firstCapture, bool takesLion)
    {
        Start(GameplayController.BoardSetup.Lion8);
        var lion = Place(6, 10, false, PieceType.Lion);
        Place(6, 8, true, PieceType.Lion);
        // The gote rook's line passes the sente pawn at (6,6) and reaches the gote lion at (6,8),
        // which is the line guard the summary describes.
        Place(6, 4, true, PieceType.Rook);
        Place(6, 6, false, PieceType.Pawn);
        // Unknown stands for "no piece", so the first step lands on an empty cell.
        if (firstCapture != PieceType.Unknown)
            Place(6, 9, true, firstCapture);

        // The first lion step. Afterwards the lion is mid-move, and its move cells are the
        // second-step targets from (6,9).
        Do("tile 6 10", "tile 6 9");
        Assert.True(PieceBehavior.LionMoveOneProcess);
        Assert.Equal(takesLion, lion.CurrentMoveCells.Contains(CellAt(6, 8)));
    }

    [Fact]
    public void HornedFalconSecondStepSkipsTheEdgeAndOwnPieces()
    {
        Start(GameplayController.BoardSetup.Lion8);
        // A promoted DragonHorse placed for sente, one row in from the top edge.
        var falcon = Place(3, 2, false, PieceType.DragonHorse, true);
        Do("tile 3 2", "tile 3 1");
        // From (3,1) the forward step would leave the board, so the only second-step cells are
        // (3,1) itself and (3,2).
        Assert.Equal(new[] { CellAt(3, 1), CellAt(3, 2) }, falcon.CurrentMoveCells);

        Do("tile 3 1");
        // After the click on (3,1), the turn is set back to sente by hand so the falcon can move
        // again with an own pawn behind it.
        Game.TurnSide = false;
        Place(3, 3, false, PieceType.Pawn);
        Do("tile 3 1", "tile 3 2");
        Assert.DoesNotContain(CellAt(3, 3), falcon.CurrentMoveCells);
    }

    /// <summary>
    /// The cases show the zone as the four far ranks. For sente, a pawn entering row 4 is offered
    /// promotion but one reaching row 5 is not. For gote, row 9 is in the zone and row 8 is not. A
    /// gold already in the zone is offered only when it captures. A promoted pawn and a queen are
    /// never offered.
    /// </summary>
    [Theory]
    [InlineData(false, PieceType.Pawn, false, 6, 5, false, false)]
    [InlineData(false, PieceType.Pawn, false, 5, 4, false, true)]
    [InlineData(false, PieceType.GoldGeneral, false, 4, 3, false, false)]
    [InlineData(false, PieceType.GoldGeneral, false, 4, 3, true, true)]
    [InlineData(false, PieceType.Pawn, true, 5, 4, false, false)]
    [InlineData(false, PieceType.Queen, false, 5, 4, false, false)]
    [InlineData(true, PieceType.Pawn, false, 8, 9, false, true)]
    [InlineData(true, PieceType.Pawn, false, 7, 8, false, false)]
    public void PromotionIsOfferedEnteringOrTakingInTheFarRanks(bool side, PieceType type, bool promoted, int from, int to, bool capture, bool offered)
    {
        Start(GameplayController.BoardSetup.Lion8);
        Game.TurnSide = side;
        var piece = Place(5, from, side, type, promoted);
        if (capture)
            Place(5, to, !side, PieceType.Pawn);

        Do("tile 5 " + from, "tile 5 " + to);
        Assert.Same(piece, PieceAt(5, to));
        Assert.Equal(offered, Find("PromotionPanel").activeSelf);
        // While the panel waits, the turn stays with the mover. Otherwise it passes to the other
        // side.
        Assert.Equal(offered ? side : !side, Game.TurnSide);
    }

    [Fact]
    public void TakingTheKingOfASideWithAPrinceGoesOn()
    {
        Start(GameplayController.BoardSetup.Debug);
        // The promoted DrunkElephant counts as a second sente royal.
        Place(1, 12, false, PieceType.DrunkElephant, true);
        Assert.Equal("Sente royal count : 2", Text("SenteRoyalCounterText"));

        // Sente steps to (1,11), and the gote piece's move to (12,12) takes a sente royal, as the
        // count drop shows. The game goes on because one royal is left.
        Do("tile 1 12", "tile 1 11", "tile 11 11", "tile 12 12", "tile 12 12");
        Assert.Equal("Sente royal count : 1", Text("SenteRoyalCounterText"));
        Assert.Equal("Game state : In process", Text("GameStateText"));
        Assert.Equal("Sente's turn", Text("TurnSideText"));
    }

    [Fact]
    public void TakingGotesLastKingMakesSenteTheVictor()
    {
        Start(GameplayController.BoardSetup.Debug);
        Place(10, 5, false, PieceType.Rook);
        // The rook slides to (10,10) and takes gote's last king, which ends the game.
        Do("tile 10 5", "tile 10 10");
        Assert.Equal("Game state : Ended", Text("GameStateText"));
        Assert.Equal("Gote", Text("DefeatedSideText"));
        Assert.Equal("Sente", Text("VictorySideText"));
    }

    [Fact]
    public void AIWeighsADefendedCheaperTargetBelowAQuietMove()
    {
        var rook = new Cell(0, 0, new Piece(PieceType.Rook, false, false, null));
        var empty = new Cell(1, 0, null);
        var gold = new Cell(2, 0, new Piece(PieceType.GoldGeneral, true, false, null));
        // Adding the gold itself as an attacker of its cell is how the test marks the target as
        // defended.
        gold.Attackers.Add(gold.Piece);
        var capture = new Move(rook, gold);
        Assert.Equal(-600, capture.Weight);
        // The defended capture weighs less than the quiet move, so the AI picks the move to the
        // empty cell.
        Assert.Same(empty, AI.FindBestMove(false, new List<Move> { capture, new Move(rook, empty) }).Dest);
    }

    /// <summary>
    /// Builds the expected offsets for the tokens whose prefix matches list. An empty string
    /// selects tokens with no letter. Directions are mirrored for gote. A "*" token is repeated
    /// until it would leave the 0..11 board, and a plain token is placed once. For example, gote
    /// "j0,-2" gives x 5 and y 7, which is "0,2".
    /// </summary>
    private static List<string> Expected(string spec, string list, bool side)
    {
        var cells = new List<string>();
        foreach (var token in spec.Split(' ').Where(t => (char.IsLetter(t[0]) ? t.Substring(0, 1) : "") == list))
        {
            var parts = token.TrimStart('j', 'l').TrimEnd('*').Split(',');
            var dx = int.Parse(parts[0]) * (side ? -1 : 1);
            var dy = int.Parse(parts[1]) * (side ? -1 : 1);
            var x = 5 + dx;
            var y = 5 + dy;
            while (x >= 0 && x < 12 && y >= 0 && y < 12)
            {
                cells.Add((x - 5) + "," + (y - 5));
                if (!token.EndsWith("*"))
                    break;
                x += dx;
                y += dy;
            }
        }
        // A plain string sort, the same one Offsets uses, so only the set of cells matters and not
        // the order the generator lists them in.
        cells.Sort();
        return cells;
    }

    /// <summary>
    /// Converts board cells to offsets from (5,5) in the same "dx,dy" form as Expected.
    /// </summary>
    private static List<string> Offsets(List<Cell> cells)
    {
        var offsets = cells.Select(c => (c.X - 5) + "," + (c.Y - 5)).ToList();
        offsets.Sort();
        return offsets;
    }
}
