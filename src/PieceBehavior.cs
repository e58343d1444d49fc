using System.Collections;
using System.Collections.Generic;
using Assets.Internal;
using Core;
using Core.MoveGenerators;
using UnityEngine;

/// <summary>
/// The piece prefab's script: its moves from the generator of its type, selection with hint marks,
/// moving, capturing, promotion and the two steps of a lion move.
/// </summary>
public class PieceBehavior : MonoBehaviour
{
    public static PieceBehavior CurrentSelectedPiece;
    /// <summary> Set by TileBehavior with LionMoveCounter 1 when a lion step is clicked. </summary>
    public static bool LionMoveOneProcess;
    public static int LionMoveCounter;
    /// <summary> The diagonal of a soaring eagle's second step, see DragonKingGenerator.GetPostLionMoves. </summary>
    public static bool SoaringEagleDirection;

    private static readonly Dictionary<PieceType, MoveGenerator> Generators = new Dictionary<PieceType, MoveGenerator>
    {
        { PieceType.Lance, new LanceGenerator() },
        { PieceType.FerociousLeopard, new FerociousLeopardGenerator() },
        { PieceType.CopperGeneral, new CopperGenerator() },
        { PieceType.SilverGeneral, new SilverGenerator() },
        { PieceType.GoldGeneral, new GoldGenerator() },
        { PieceType.King, new KingGenerator() },
        { PieceType.DrunkElephant, new DrunkElephantGenerator() },
        { PieceType.ReverseChariot, new ReverseChariotGenerator() },
        { PieceType.Bishop, new BishopGenerator() },
        { PieceType.BlindTiger, new BlindTigerGenerator() },
        { PieceType.Kirin, new KirinGenerator() },
        { PieceType.Phoenix, new PhoenixGenerator() },
        { PieceType.SideMover, new SideMoverGenerator() },
        { PieceType.VerticalMover, new VerticalMoverGenerator() },
        { PieceType.Rook, new RookGenerator() },
        { PieceType.DragonHorse, new DragonHorseGenerator() },
        { PieceType.DragonKing, new DragonKingGenerator() },
        { PieceType.Lion, new LionGenerator() },
        { PieceType.Queen, new QueenGenerator() },
        { PieceType.Pawn, new PawnGenerator() },
        { PieceType.GoBetween, new GoBetweenGenerator() }
    };

    public MeshRenderer Renderer;
    public bool Side;
    public PieceType Type;
    public TileBehavior Tile;
    public bool PromotionCanceled;

    public List<Cell> CurrentMoveCells = new List<Cell>();
    public List<Cell> CurrentDirectProtectedCells = new List<Cell>();
    public List<Cell> CurrentProtectedCells = new List<Cell>();
    public List<Cell> CurrentJumpCells = new List<Cell>();
    public List<Cell> CurrentLionCells = new List<Cell>();

    public List<TileBehavior> CurrentMoves = new List<TileBehavior>();
    public List<TileBehavior> CurrentJumpMoves = new List<TileBehavior>();
    public List<TileBehavior> CurrentLionMoves = new List<TileBehavior>();

    public bool Promoted { get; private set; }

    public int X { get { return Tile.X; } }
    public int Y { get { return Tile.Y; } }

    /// <summary>
    /// King, lion and queen never promote, nor does a piece already promoted.
    /// </summary>
    public bool Promotable
    {
        get { return !Promoted && Type != PieceType.King && Type != PieceType.Lion && Type != PieceType.Queen; }
    }

    public LocString Name { get { return GetNames()[0]; } }

    /// <summary> Null for the types that never promote. </summary>
    public LocString PromotedName { get { return GetNames()[1]; } }

    private LocString[] GetNames()
    {
        switch (Type)
        {
            case PieceType.Lance: return new[] { Strings.LanceName, Strings.LanceTName };
            case PieceType.FerociousLeopard: return new[] { Strings.FerociousLeopardName, Strings.FerociousLeopardTName };
            case PieceType.CopperGeneral: return new[] { Strings.CopperGeneralName, Strings.CopperGeneralTName };
            case PieceType.SilverGeneral: return new[] { Strings.SilverGeneralName, Strings.SilverGeneralTName };
            case PieceType.GoldGeneral: return new[] { Strings.GoldGeneralName, Strings.GoldGeneralTName };
            case PieceType.King: return new[] { Strings.KingName, null };
            case PieceType.DrunkElephant: return new[] { Strings.DrunkElephantName, Strings.DrunkElephantTName };
            case PieceType.ReverseChariot: return new[] { Strings.ReverseChariotName, Strings.ReverseChariotTName };
            case PieceType.Bishop: return new[] { Strings.BishopName, Strings.BishopTName };
            case PieceType.BlindTiger: return new[] { Strings.BlindTigerName, Strings.BlindTigerTName };
            case PieceType.Kirin: return new[] { Strings.KirinName, Strings.KirinTName };
            case PieceType.Phoenix: return new[] { Strings.PhoenixName, Strings.PhoenixTName };
            case PieceType.SideMover: return new[] { Strings.SideMoverName, Strings.SideMoverTName };
            case PieceType.VerticalMover: return new[] { Strings.VertMoverName, Strings.VertMoverTName };
            case PieceType.Rook: return new[] { Strings.RookName, Strings.RookTName };
            case PieceType.DragonHorse: return new[] { Strings.DragonHorseName, Strings.DragonHorseTName };
            case PieceType.DragonKing: return new[] { Strings.DragonKingName, Strings.DragonKingTName };
            case PieceType.Lion: return new[] { Strings.LionName, null };
            case PieceType.Queen: return new[] { Strings.QueenName, null };
            case PieceType.Pawn: return new[] { Strings.PawnName, Strings.PawnTName };
            default: return new[] { Strings.GoBetweenName, Strings.GoBetweenTName };
        }
    }

    /// <summary>
    /// The texture of this type in the current style, from the fields ChangeStyle uses.
    /// </summary>
    private Texture2D GetStyleTexture()
    {
        var textures = TextureController.Instance;
        var kanji = GameplayController.Style == GameplayController.PieceStyle.Kanjii;
        switch (Type)
        {
            case PieceType.Lance: return kanji ? textures.LanceTexture : textures.LanceTexture2;
            case PieceType.FerociousLeopard: return kanji ? textures.FerociousLeopardTexture : textures.FerociousLeopardTexture2;
            case PieceType.CopperGeneral: return kanji ? textures.CopperTexture : textures.CopperTexture2;
            case PieceType.SilverGeneral: return kanji ? textures.SilverTexture : textures.SilverTexture2;
            case PieceType.GoldGeneral: return kanji ? textures.GoldTexture : textures.GoldTexture2;
            case PieceType.King: return kanji ? textures.KingTexture : textures.KingTexture2;
            case PieceType.DrunkElephant: return kanji ? textures.DrunkElephantTexture : textures.DrunkElephantTexture2;
            case PieceType.ReverseChariot: return kanji ? textures.ReverseChariotTexture : textures.ReverseChariotTexture2;
            case PieceType.Bishop: return kanji ? textures.BishopTexture : textures.BishopTexture2;
            case PieceType.BlindTiger: return kanji ? textures.BlindTigerTexture : textures.BlindTigerTexture2;
            case PieceType.Kirin: return kanji ? textures.KirinTexture : textures.KirinTexture2;
            case PieceType.Phoenix: return kanji ? textures.PhoenixTexture : textures.PhoenixTexture2;
            case PieceType.SideMover: return kanji ? textures.SideMoverTexture : textures.SideMoverTexture2;
            case PieceType.VerticalMover: return kanji ? textures.VerticalMoverTexture : textures.VerticalMoverTexture2;
            case PieceType.Rook: return kanji ? textures.RookTexture : textures.RookTexture2;
            case PieceType.DragonHorse: return kanji ? textures.DragonHorseTexture : textures.DragonHorseTexture2;
            case PieceType.DragonKing: return kanji ? textures.DragonKingTexture : textures.DragonKingTexture2;
            case PieceType.Lion: return kanji ? textures.LionTexture : textures.LionTexture2;
            case PieceType.Queen: return kanji ? textures.QueenTexture : textures.QueenTexture2;
            case PieceType.Pawn: return kanji ? textures.PawnTexture : textures.PawnTexture2;
            default: return kanji ? textures.GoBetweenTexture : textures.GoBetweenTexture2;
        }
    }

    void Start()
    {
        SetPieceTex(GetStyleTexture());
        // Gote pieces face sente.
        if (Side)
        {
            transform.Rotate(0, 180.0f, 0);
        }
    }

    /// <summary>
    /// A new game or a scene load destroys the pieces; no selection or lion move outlives them.
    /// </summary>
    void OnDestroy()
    {
        if (CurrentSelectedPiece == this)
        {
            CurrentSelectedPiece = null;
            LionMoveOneProcess = false;
            LionMoveCounter = 0;
        }
    }

    public void SetPieceTex(Texture2D texture)
    {
        Renderer.material.SetTexture("_MainTex", texture);
    }

    public void OnNextTurn()
    {
        PromotionCanceled = false;
    }

    public void ClearCells()
    {
        CurrentMoveCells.Clear();
        CurrentDirectProtectedCells.Clear();
        CurrentProtectedCells.Clear();
        CurrentJumpCells.Clear();
        CurrentLionCells.Clear();
    }

    /// <summary>
    /// Fills the cell lists from the current cell with the moves of the promoted or the plain
    /// form.
    /// </summary>
    public void UpdateCells()
    {
        if (Promoted)
        {
            Generators[Type].GetPromotionMoves(Tile.Cell, Side, CurrentMoveCells, CurrentDirectProtectedCells, CurrentProtectedCells, CurrentJumpCells, CurrentLionCells);
        }
        else
        {
            Generators[Type].GetMoves(Tile.Cell, Side, CurrentMoveCells, CurrentDirectProtectedCells, CurrentProtectedCells, CurrentJumpCells, CurrentLionCells);
        }
    }

    public void UpdateMoves()
    {
        FillTiles(CurrentMoveCells, CurrentMoves);
        FillTiles(CurrentJumpCells, CurrentJumpMoves);
        FillTiles(CurrentLionCells, CurrentLionMoves);
    }

    private static void FillTiles(List<Cell> cells, List<TileBehavior> tiles)
    {
        tiles.Clear();
        foreach (var cell in cells)
        {
            tiles.Add(GameplayController.Instance.GetTile(cell.X, cell.Y));
        }
    }

    public void RemoveMoveCell(Cell cell)
    {
        CurrentMoveCells.Remove(cell);
        CurrentMoves.Remove(GameplayController.Instance.GetTile(cell.X, cell.Y));
    }

    public void RemoveJumpCell(Cell cell)
    {
        CurrentJumpCells.Remove(cell);
        CurrentJumpMoves.Remove(GameplayController.Instance.GetTile(cell.X, cell.Y));
    }

    private void SetMarks(bool value)
    {
        foreach (var tile in CurrentMoves)
        {
            tile.Marked = value;
        }
        foreach (var tile in CurrentJumpMoves)
        {
            tile.MarkedForJump = value;
        }
        foreach (var tile in CurrentLionMoves)
        {
            tile.MarkedForLionMove = value;
        }
    }

    /// <summary>
    /// Selects this piece and marks its moves, deselecting any other; selecting it again
    /// deselects it.
    /// </summary>
    public void Select()
    {
        if (CurrentSelectedPiece == this)
        {
            SetMarks(false);
            CurrentSelectedPiece = null;
            return;
        }

        if (CurrentSelectedPiece != null)
        {
            CurrentSelectedPiece.Select();
        }
        CurrentSelectedPiece = this;
        SetMarks(true);
    }

    /// <summary>
    /// Moves onto the tile, taking an enemy piece there. A lion's first step keeps the piece
    /// selected for its second; a move that may promote waits for the promotion panel's answer;
    /// any other move passes the turn.
    /// </summary>
    public void MoveTo(TileBehavior tile)
    {
        var controller = GameplayController.Instance;
        var from = Tile;
        var target = tile.Piece;
        var captured = target != null && target.Side != Side;

        SetMarks(false);
        if (captured)
        {
            Capture(target);
        }

        var record = from.Cell.Piece;
        from.Cell.Piece = null;
        tile.Cell.Piece = record;
        from.Piece = null;
        from.PieceObj = null;
        tile.Piece = this;
        tile.PieceObj = gameObject;
        Tile = tile;
        // The height CreatePiece gives: pieces 1.10 above the board origin, tiles 0.01 below it.
        transform.position = tile.transform.position + new Vector3(0, 1.11f, 0);

        if (LionMoveOneProcess && LionMoveCounter == 1)
        {
            // Taking a piece other than a pawn or a go-between lets the second step take a
            // protected lion.
            if (captured && target.Type != PieceType.Pawn && target.Type != PieceType.GoBetween)
            {
                controller.LionCaptureOneCell = true;
            }
            LionMoveCounter = 2;
            ClearCells();
            Generators[Type].GetPostLionMoves(tile.Cell, Side, CurrentMoveCells, CurrentDirectProtectedCells, CurrentProtectedCells, SoaringEagleDirection);
            UpdateMoves();
            SetMarks(true);
            return;
        }

        LionMoveOneProcess = false;
        LionMoveCounter = 0;
        CurrentSelectedPiece = null;

        if (Promotable && InPromotionZone(Y) && (captured || !InPromotionZone(from.Y)))
        {
            controller.LastPiece = this;
            controller.ShowPromotionDialog();
            StartCoroutine(WaitForPromotionAnswer());
            return;
        }

        controller.NextTurn();
    }

    /// <summary>
    /// The far four ranks: rows 0 to 3 for sente, 8 to 11 for gote.
    /// </summary>
    private bool InPromotionZone(int y)
    {
        return Side ? y >= 8 : y <= 3;
    }

    private IEnumerator WaitForPromotionAnswer()
    {
        while (!Promoted && !PromotionCanceled)
        {
            yield return null;
        }
        GameplayController.Instance.NextTurn();
    }

    /// <summary>
    /// The taken piece goes to the capturer's storage; a royal one lowers its side's royal count,
    /// and a lion taken by a non-lion forbids the reply from taking a lion with a non-lion.
    /// </summary>
    private void Capture(PieceBehavior piece)
    {
        var controller = GameplayController.Instance;
        controller.RemovePiece(piece);

        if (Side)
        {
            controller.GoteStorage.Add(piece);
            piece.transform.position = controller.GoteStoragePoint.transform.position;
        }
        else
        {
            controller.SenteStorage.Add(piece);
            piece.transform.position = controller.SenteStoragePoint.transform.position;
        }

        if (piece.Type == PieceType.King || (piece.Type == PieceType.DrunkElephant && piece.Promoted))
        {
            if (piece.Side)
            {
                controller.GoteRoyalCounter--;
            }
            else
            {
                controller.SenteRoyalCounter--;
            }
        }

        if (IsLion(piece) && !IsLion(this))
        {
            controller.Okazaki = true;
        }
    }

    private static bool IsLion(PieceBehavior piece)
    {
        return piece.Type == PieceType.Lion || (piece.Type == PieceType.Kirin && piece.Promoted);
    }

    /// <summary>
    /// The answer of the promotion panel; a drunk elephant becomes a prince, a royal piece.
    /// </summary>
    public void Promote()
    {
        PromoteImmediate(true);
        Tile.Cell.Piece.Promoted = true;

        if (Type == PieceType.DrunkElephant)
        {
            if (Side)
            {
                GameplayController.Instance.GoteRoyalCounter++;
            }
            else
            {
                GameplayController.Instance.SenteRoyalCounter++;
            }
        }
    }

    /// <summary>
    /// Sets the promoted state at once; the piece turns over to show its promoted face.
    /// </summary>
    public void PromoteImmediate(bool promoted)
    {
        if (promoted != Promoted)
        {
            transform.Rotate(0, 0, 180.0f);
        }
        Promoted = promoted;
    }
}
