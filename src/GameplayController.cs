/*
 * Runs one board game on a 12×12 grid of tiles: it builds the grid, places pieces for the chosen
 * setup, tracks whose turn it is, and recomputes which cells each piece attacks, protects or can
 * move to. Init first calls InitBoard, which creates the tiles and links each cell to its
 * neighbours. SetupPieces then calls CreatePiece, which registers each piece in its tile, in the
 * Board model cell and in the side's piece list, and counts royal pieces. NextTurn checks the
 * royal counters, flips TurnSide and counts the half move. It then calls OnNextTurn on every piece
 * and has UpdateCells clear and rebuild the Attackers and Protectors data on every cell. Awake
 * publishes the instance through the static Instance field.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Assets.Internal;
using Core;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// The side flag means Sente when false and Gote when true throughout: CreatePiece, RemovePiece and
/// the update passes use it to choose SentePieces or GotePieces and the matching royal counter.
/// </summary>
public class GameplayController : MonoBehaviour
{
    public GameObject BoardObj;
    public Board Board;
    /// <summary>
    /// Static, so the chosen style is shared by every instance and is kept across Restart;
    /// ChangeStyle toggles it and re-textures the pieces on the board.
    /// </summary>
    public static PieceStyle Style = PieceStyle.Kanjii;
    /// <summary>
    /// Tile objects indexed [x, y] with the same bounds as Board. CreatePiece, GetTile and GetSFEN
    /// index it directly, so it must be filled by InitBoard before any of them runs.
    /// </summary>
    private GameObject[,] tiles;
    private bool turnSide;
    /// <summary>
    /// Backing field for CurrentGameState; write through the property so that UIController receives
    /// the change.
    /// </summary>
    private GameState currentGameState;
    /// <summary>
    /// Number of royal pieces Sente holds. CreatePiece adds one for each King or promoted
    /// DrunkElephant, and NextTurn ends the game when it reaches zero.
    /// </summary>
    private int senteRoyalCounter;
    internal PlayerBehavior You;
    public GameObject NetworkManagerObj;
    internal GameObject YouObj;
    public NetworkClient YouClient;
    public GameObject PlayerPrefab;
    public GameObject TilePrefab;
    public GameObject PiecePrefab;
    public GameObject SenteStartPoint;
    public GameObject GoteStartPoint;
    public GameObject SenteStoragePoint;
    public GameObject GoteStoragePoint;
    public bool Flipped;
    public GameObject CentralCamera;
    public GameObject SearchingGamePage;
    public Text PlayerNameAtSearchingPage;
    public PieceBehavior LastPiece;
    public Text CurrentPieceLabelText;
    public Text TurnSideText;
    public Text MoveCounterText;
    public Text HalfMoveCounterText;
    public Text SenteRoyalCounterText;
    public Text GoteRoyalCounterText;
    /// <summary>
    /// Set to true for GameType.Unknown and to false for Hotseat in Init, and to false by NextTurn
    /// once the state is Ended.
    /// </summary>
    public bool PassInput = false;
    private bool _alreadyInitialized = false;
    public GameObject ConnectionPanel;
    public Text ConnectionString;
    /// <summary>
    /// Accumulated forward tilt in degrees applied by PitchBoard, kept between 0 and 45.
    /// </summary>
    private float pitch;
    public GameObject BoardSurface;
    /// <summary>
    /// Pieces held in storage rather than on the board. Restart destroys their game objects before
    /// it clears the lists.
    /// </summary>
    public List<PieceBehavior> SenteStorage = new List<PieceBehavior>();
    public List<PieceBehavior> GoteStorage = new List<PieceBehavior>();
    /// <summary>
    /// Pieces on the board per side. The update passes walk these lists, so a piece must be added
    /// by CreatePiece and removed by RemovePiece to take part in attack and move calculations.
    /// </summary>
    private List<PieceBehavior> SentePieces = new List<PieceBehavior>();
    private List<PieceBehavior> GotePieces = new List<PieceBehavior>();
    public static GameplayController Instance;
    /// <summary>
    /// World-space size of one tile. The half values are added so that each tile or piece sits at
    /// the centre of its cell rather than on a corner.
    /// </summary>
    private const float tileWidth = 7.861f;
    private const float halfTileWidth = 3.9305f;
    private const float tileHeight = 10.358f;
    private const float halfTileHeight = 5.179f;
    /// <summary>
    /// Reset to false by Restart and at the end of every UpdateCells, so a true value lasts for one
    /// recomputation only.
    /// </summary>
    public bool LionCaptureOneCell;
    /// <summary>
    /// When true, NextTurn skips the royal-counter check. Every Lion setup turns it on;
    /// StandartInit turns it off again for the Standart and Debug setups.
    /// </summary>
    public bool IgnoreRoyalLoss = false;
    /// <summary>
    /// Chosen before Init or Restart; SetupPieces reads it to decide which placement routine runs.
    /// </summary>
    public BoardSetup Setup = BoardSetup.Standart;
    /// <summary>
    /// When true, the next UpdateLionsCells pass strips capture cells that hold an enemy lion-like
    /// piece from non-lion pieces. UpdateCells resets it to false afterwards.
    /// </summary>
    public bool Okazaki = false;

    /// <summary>
    /// Standart places the full opening position for both sides; Debug and Lion1 to Lion8 each call
    /// their own small placement routine in SetupPieces.
    /// </summary>
    public enum BoardSetup
    {
        Standart,
        Debug,
        Lion1,
        Lion2,
        Lion3,
        Lion4,
        Lion5,
        Lion6,
        Lion7,
        Lion8,
    }

    private int goteRoyalCounter;

    public enum GameState
    {
        Normal,
        Ended,
        NotReady
    }

    private void Awake()
    {
        // Lets other components reach the controller as GameplayController.Instance. Only the most
        // recently awakened instance is kept.
        Instance = this;
    }

    private void InitBoard()
    {
        // The board size is fixed here, and every later loop reads Board.Width and Board.Height,
        // so the tile array and the model stay the same size.
        Board = new Board(12, 12);

        tiles = new GameObject[Board.Width,Board.Height];

        for (var i = 0; i < Board.Width; i++)
        {
            for (var j = 0; j < Board.Height; j++)
            {
                // Tiles extend in negative x and z from the controller. For example, i = 1 and j =
                // 0 gives an offset of 1 × 7.861 + 3.9305 = 11.7915 in x and 5.179 in z. The small
                // 0.01 drop keeps tiles just under the pieces, and the 90° X rotation lays the
                // tile flat.
                tiles[i, j] = Instantiate(TilePrefab, transform.position - new Vector3(i * tileWidth + halfTileWidth, 0.01f, j * tileHeight + halfTileHeight), Quaternion.Euler(90.0f, 0.0f, 0.0f));

                tiles[i, j].transform.parent = gameObject.transform;

                var tileBehavior = tiles[i, j].GetComponent<TileBehavior>();

                // Binds the visual tile to its model cell; the neighbour pass below reaches the
                // cell through tileBehavior.Cell.
                tileBehavior.Init(Board[i, j]);
            }
        }

        // Neighbours are linked in a second pass because a tile can only point at tiles that
        // already exist. AdjCells is filled clockwise from the top: 0 up (j−1), 1 up-right, 2
        // right, 3 down-right, 4 down (j+1), 5 down-left, 6 left, 7 up-left. Slots that would fall
        // off the edge are left unassigned.
        for (var i = 0; i < Board.Width; i++)
        {
            for (var j = 0; j < Board.Height; j++)
            {
                var tileBehavior = tiles[i, j].GetComponent<TileBehavior>();

                if (j - 1 >= 0)
                {
                    tileBehavior.Top = tiles[i, j - 1].GetComponent<TileBehavior>();
                    tileBehavior.Cell.AdjCells[0] = tileBehavior.Top.Cell;
                }

                if (i + 1 < Board.Width && j - 1 >= 0)
                {
                    tileBehavior.TopRight = tiles[i + 1, j - 1].GetComponent<TileBehavior>();
                    tileBehavior.Cell.AdjCells[1] = tileBehavior.TopRight.Cell;
                }

                if (i + 1 < Board.Width)
                {
                    tileBehavior.Right = tiles[i + 1, j].GetComponent<TileBehavior>();
                    tileBehavior.Cell.AdjCells[2] = tileBehavior.Right.Cell;
                }

                if (i + 1 < Board.Width && j + 1 < Board.Height)
                {
                    tileBehavior.BottomRight = tiles[i + 1, j + 1].GetComponent<TileBehavior>();
                    tileBehavior.Cell.AdjCells[3] = tileBehavior.BottomRight.Cell;
                }

                if (j + 1 < Board.Height)
                {
                    tileBehavior.Bottom = tiles[i, j + 1].GetComponent<TileBehavior>();
                    tileBehavior.Cell.AdjCells[4] = tileBehavior.Bottom.Cell;
                }

                if (i - 1 >= 0 && j + 1 < Board.Height)
                {
                    tileBehavior.BottomLeft = tiles[i - 1, j + 1].GetComponent<TileBehavior>();
                    tileBehavior.Cell.AdjCells[5] = tileBehavior.BottomLeft.Cell;
                }

                if (i - 1 >= 0)
                {
                    tileBehavior.Left = tiles[i - 1, j].GetComponent<TileBehavior>();
                    tileBehavior.Cell.AdjCells[6] = tileBehavior.Left.Cell;
                }

                if (i - 1 >= 0 && j - 1 >= 0)
                {
                    tileBehavior.TopLeft = tiles[i - 1, j - 1].GetComponent<TileBehavior>();
                    tileBehavior.Cell.AdjCells[7] = tileBehavior.TopLeft.Cell;
                }
            }
        }
    }

    private void OnNetworkError(NetworkMessage msg)
    {
        // Shows the connection panel with a fixed "Error" text; nothing from the message is read.
        ConnectionPanel.SetActive(true);
        ConnectionString.text = "Error";
    }

    public void Init()
    {
        // A second call resets the existing board through Restart instead of building new tiles,
        // which would duplicate the grid.
        if (_alreadyInitialized)
        {
            Restart();
        }
        else
        {
            // The order matters. InitBoard must run before SetupPieces, because CreatePiece
            // indexes tiles. UpdateCells comes last so that attack data covers every placed piece.
            InitBoard();
            SetupPieces();
            UpdateTurnInfo();
            UpdatePieces();
            UpdateCells();

            _alreadyInitialized = true;

            // Only Unknown and Hotseat are handled. Any other game type leaves PassInput unchanged
            // and creates no local player object.
            switch (StaticSettings.CurrentGameType)
            {
                case GameType.Unknown:
                    PassInput = true;
                    break;
                case GameType.Hotseat:
                    PassInput = false;
                    // In hotseat mode a single player object is spawned under SenteStartPoint.
                    YouObj = Instantiate(PlayerPrefab, SenteStartPoint.transform);
                    You = YouObj.GetComponent<PlayerBehavior>();
                    break;
            }
        }
    }

    private void SetupPieces()
    {
        // Only Standart and Debug call StandartInit. The Lion routines leave TurnSide and
        // CurrentGameState as they were and set IgnoreRoyalLoss themselves.
        switch (Setup)
        {
            case BoardSetup.Standart:
                StandartInit();
                // Sente is placed first, then Gote; each call adds its own King, so both royal
                // counters end at 1.
                SetupPieces(false);
                SetupPieces(true);
                break;
            case BoardSetup.Debug:
                StandartInit();
                SetupDebug();
                break;
            case BoardSetup.Lion1:
                SetupLion1();
                break;
            case BoardSetup.Lion2:
                SetupLion2();
                break;
            case BoardSetup.Lion3:
                SetupLion3();
                break;
            case BoardSetup.Lion4:
                SetupLion4();
                break;
            case BoardSetup.Lion5:
                SetupLion5();
                break;
            case BoardSetup.Lion6:
                SetupLion6();
                break;
            case BoardSetup.Lion7:
                SetupLion7();
                break;
            case BoardSetup.Lion8:
                SetupLion8();
                break;
        }
    }

    /// <summary>
    /// Places a Sente King in corner (11, 11) and a Gote Lion and King on the diagonal next to it.
    /// </summary>
    private void SetupDebug()
    {
        CreatePiece(11, 11, false, PieceType.King);

        CreatePiece(10, 10, true, PieceType.Lion);
        CreatePiece(9, 9, true, PieceType.King);
    }

    internal void ChangeStyle()
    {
        // Toggles between the two styles; any other Style value stays as it is and only the
        // re-texturing below runs.
        if (Style == PieceStyle.Kanjii)
        {
            Style = PieceStyle.Western;
        }
        else if (Style == PieceStyle.Western)
        {
            Style = PieceStyle.Kanjii;
        }
        // Re-textures only pieces referenced from Board cells, choosing the texture by the model
        // piece's Type and the new Style. Types missing from the switch keep their current
        // texture.
        for (var i = 0; i < Board.Width; i++)
        {
            for (var j = 0; j < Board.Height; j++)
            {
                var cell = Board[i, j];
                if (cell.Piece != null)
                {
                    switch (cell.Piece.Type)
                    {
                        case PieceType.Pawn:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.PawnTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.PawnTexture2);
                                    break;
                            }
                            break;
                        case PieceType.Queen:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.QueenTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.QueenTexture2);
                                    break;
                            }
                            break;
                        case PieceType.Lance:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.LanceTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.LanceTexture2);
                                    break;
                            }
                            break;
                        case PieceType.ReverseChariot:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.ReverseChariotTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.ReverseChariotTexture2);
                                    break;
                            }
                            break;
                        case PieceType.Lion:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.LionTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.LionTexture2);
                                    break;
                            }
                            break;
                        case PieceType.GoBetween:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.GoBetweenTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.GoBetweenTexture2);
                                    break;
                            }
                            break;
                        case PieceType.DrunkElephant:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.DrunkElephantTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.DrunkElephantTexture2);
                                    break;
                            }
                            break;
                        case PieceType.King:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.KingTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.KingTexture2);
                                    break;
                            }
                            break;
                        case PieceType.Rook:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.RookTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.RookTexture2);
                                    break;
                            }
                            break;
                        case PieceType.DragonKing:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.DragonKingTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.DragonKingTexture2);
                                    break;
                            }
                            break;
                        case PieceType.Bishop:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.BishopTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.BishopTexture2);
                                    break;
                            }
                            break;
                        case PieceType.DragonHorse:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.DragonHorseTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.DragonHorseTexture2);
                                    break;
                            }
                            break;
                        case PieceType.SideMover:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.SideMoverTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.SideMoverTexture2);
                                    break;
                            }
                            break;
                        case PieceType.VerticalMover:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.VerticalMoverTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.VerticalMoverTexture2);
                                    break;
                            }
                            break;
                        case PieceType.Kirin:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.KirinTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.KirinTexture2);
                                    break;
                            }
                            break;
                        case PieceType.Phoenix:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.PhoenixTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.PhoenixTexture2);
                                    break;
                            }
                            break;
                        case PieceType.BlindTiger:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.BlindTigerTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.BlindTigerTexture2);
                                    break;
                            }
                            break;
                        case PieceType.FerociousLeopard:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.FerociousLeopardTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.FerociousLeopardTexture2);
                                    break;
                            }
                            break;
                        case PieceType.CopperGeneral:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.CopperTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.CopperTexture2);
                                    break;
                            }
                            break;
                        case PieceType.SilverGeneral:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.SilverTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.SilverTexture2);
                                    break;
                            }
                            break;
                        case PieceType.GoldGeneral:
                            switch (Style)
                            {
                                case PieceStyle.Kanjii:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.GoldTexture);
                                    break;
                                case PieceStyle.Western:
                                    cell.Piece.Behavior.SetPieceTex(TextureController.Instance.GoldTexture2);
                                    break;
                            }
                            break;
                    }
                }
            }
        }
    }

    private void SetupLion1()
    {
        // Without this flag, positions that hold no King would end at the first NextTurn.
        // SetupLion1 creates no King, so both royal counters stay 0 and NextTurn would show the
        // end dialog at once.
        IgnoreRoyalLoss = true;

        CreatePiece(11, 11, false, PieceType.Lion);

        CreatePiece(10, 10, true, PieceType.Lion);
        CreatePiece(9, 9, true, PieceType.GoldGeneral);
    }

    private void SetupLion2()
    {
        IgnoreRoyalLoss = true;

        CreatePiece(10, 7, false, PieceType.Bishop);
        CreatePiece(10, 8, false, PieceType.SilverGeneral);

        CreatePiece(9, 9, false, PieceType.Lion);

        CreatePiece(7, 7, true, PieceType.Lance);
        CreatePiece(7, 10, true, PieceType.Lion);
    }

    private void SetupLion3()
    {
        IgnoreRoyalLoss = true;

        CreatePiece(11, 7, true, PieceType.Lion);

        CreatePiece(9, 9, false, PieceType.Lion);
        CreatePiece(9, 10, false, PieceType.Pawn);

        CreatePiece(7, 11, true, PieceType.Bishop);
    }

    private void SetupLion4()
    {
        IgnoreRoyalLoss = true;

        CreatePiece(11, 11, false, PieceType.King);

        CreatePiece(9, 7, true, PieceType.Lion);
        CreatePiece(9, 8, true, PieceType.SilverGeneral);
        CreatePiece(8, 8, true, PieceType.Pawn);

        CreatePiece(7, 7, false, PieceType.DragonHorse);
        CreatePiece(7, 9, false, PieceType.Lion);
        CreatePiece(7, 10, false, PieceType.Pawn);
        CreatePiece(5, 11, true, PieceType.Bishop);
    }

    private void SetupLion5()
    {
        IgnoreRoyalLoss = true;

        CreatePiece(9, 9, false, PieceType.Lion);

        CreatePiece(10, 10, true, PieceType.Pawn);
        CreatePiece(10, 11, true, PieceType.Lion);
    }

    private void SetupLion6()
    {
        IgnoreRoyalLoss = true;

        CreatePiece(11, 8, true, PieceType.GoldGeneral);
        CreatePiece(10, 8, true, PieceType.GoBetween);
        // The last argument asks for a promoted Kirin. UpdateLionsCells treats a promoted Kirin
        // like a Lion when it prunes captures.
        CreatePiece(9, 7, true, PieceType.Kirin, true);

        CreatePiece(9, 9, false, PieceType.Lion);

        CreatePiece(8, 10, true, PieceType.SilverGeneral);
        CreatePiece(7, 11, true, PieceType.Lion);

        CreatePiece(7, 7, true, PieceType.Rook);
    }

    private void SetupLion7()
    {
        IgnoreRoyalLoss = true;

        CreatePiece(10, 5, true, PieceType.Rook);

        CreatePiece(10, 9, false, PieceType.Lion);
        CreatePiece(9, 8, true, PieceType.Kirin);
        CreatePiece(8, 11, false, PieceType.Bishop);

        CreatePiece(5, 8, true, PieceType.Lion);

        CreatePiece(0, 11, false, PieceType.King);
    }

    private void SetupLion8()
    {
        // Sets the flag but places no pieces, so the board starts empty.
        IgnoreRoyalLoss = true;
    }

    /// <summary>
    /// Places one side's full opening position on five rows. The h names give the Sente row; for
    /// Gote they map to the row mirrored top to bottom, for example h11 gives 11 for Sente and 0
    /// for Gote.
    /// </summary>
    private void SetupPieces(bool side)
    {
        var h11 = side ? 0 : 11;
        var h10 = side ? 1 : 10;
        var h9 = side ? 2 : 9;
        var h8 = side ? 3 : 8;
        var h7 = side ? 4 : 7;

        CreatePiece(0, h11, side, PieceType.Lance);
        CreatePiece(11, h11, side, PieceType.Lance);
        CreatePiece(1, h11, side, PieceType.FerociousLeopard);
        CreatePiece(10, h11, side, PieceType.FerociousLeopard);
        CreatePiece(2, h11, side, PieceType.CopperGeneral);
        CreatePiece(9, h11, side, PieceType.CopperGeneral);
        CreatePiece(3, h11, side, PieceType.SilverGeneral);
        CreatePiece(8, h11, side, PieceType.SilverGeneral);
        CreatePiece(4, h11, side, PieceType.GoldGeneral);
        CreatePiece(7, h11, side, PieceType.GoldGeneral);
        // The King, DrunkElephant, Kirin/Phoenix and Lion/Queen columns swap between sides, so
        // Gote's layout is Sente's turned 180°. For example, the Sente King at (6, 11) maps to
        // (11−6, 11−11) = (5, 0), where the Gote King goes.
        CreatePiece(side ? 5 : 6, h11, side, PieceType.King);
        CreatePiece(side ? 6 : 5, h11, side, PieceType.DrunkElephant);

        CreatePiece(0, h10, side, PieceType.ReverseChariot);
        CreatePiece(11, h10, side, PieceType.ReverseChariot);
        CreatePiece(2, h10, side, PieceType.Bishop);
        CreatePiece(9, h10, side, PieceType.Bishop);
        CreatePiece(4, h10, side, PieceType.BlindTiger);
        CreatePiece(7, h10, side, PieceType.BlindTiger);
        if (side)
        {
            CreatePiece(5, h10, side, PieceType.Kirin);
            CreatePiece(6, h10, side, PieceType.Phoenix);
        }
        else
        {
            CreatePiece(6, h10, side, PieceType.Kirin);
            CreatePiece(5, h10, side, PieceType.Phoenix);
        }

        CreatePiece(0, h9, side, PieceType.SideMover);
        CreatePiece(11, h9, side, PieceType.SideMover);
        CreatePiece(1, h9, side, PieceType.VerticalMover);
        CreatePiece(10, h9, side, PieceType.VerticalMover);
        CreatePiece(2, h9, side, PieceType.Rook);
        CreatePiece(9, h9, side, PieceType.Rook);
        CreatePiece(3, h9, side, PieceType.DragonHorse);
        CreatePiece(8, h9, side, PieceType.DragonHorse);
        CreatePiece(4, h9, side, PieceType.DragonKing);
        CreatePiece(7, h9, side, PieceType.DragonKing);
        if (side)
        {
            CreatePiece(5, h9, side, PieceType.Lion);
            CreatePiece(6, h9, side, PieceType.Queen);
        }
        else
        {
            CreatePiece(5, h9, side, PieceType.Queen);
            CreatePiece(6, h9, side, PieceType.Lion);
        }

        // Every column gets a Pawn on this row; the GoBetween pieces below stand one row further
        // forward, at columns 3 and 8.
        CreatePiece(0, h8, side, PieceType.Pawn);
        CreatePiece(1, h8, side, PieceType.Pawn);
        CreatePiece(2, h8, side, PieceType.Pawn);
        CreatePiece(3, h8, side, PieceType.Pawn);
        CreatePiece(4, h8, side, PieceType.Pawn);
        CreatePiece(5, h8, side, PieceType.Pawn);
        CreatePiece(6, h8, side, PieceType.Pawn);
        CreatePiece(7, h8, side, PieceType.Pawn);
        CreatePiece(8, h8, side, PieceType.Pawn);
        CreatePiece(9, h8, side, PieceType.Pawn);
        CreatePiece(10, h8, side, PieceType.Pawn);
        CreatePiece(11, h8, side, PieceType.Pawn);

        CreatePiece(3, h7, side, PieceType.GoBetween);
        CreatePiece(8, h7, side, PieceType.GoBetween);
    }

    public int MoveCounter { get; private set; }
    public int HalfMoveCounter { get; private set; }

    private enum AIDrawMode
    {
        None,
        Blocks,
        Passable
    }

    /// <summary>
    /// Assigning also rewrites the turn label, naming Gote for true and Sente for false. This label
    /// always uses English rather than the current language.
    /// </summary>
    public bool TurnSide
    {
        get { return turnSide; }
        set
        {
            turnSide = value;
            TurnSideText.text = TurnSide ? Strings.UIGoteTurnName.Get(Language.English) : Strings.UISenteTurnName.Get(Language.English);
        }
    }

    /// <summary>
    /// Assigning also forwards the state to UIController, so game-state changes should go through
    /// this property rather than the field.
    /// </summary>
    public GameState CurrentGameState
    {
        get { return currentGameState; }
        set
        {
            currentGameState = value;
            UIController.Instance.SetGameState(currentGameState);
        }
    }

    internal void PromoteSelected()
    {
        // Expects LastPiece to be set to the piece that is waiting for a promotion decision.
        LastPiece.Promote();
    }

    internal void CancelPromotion()
    {
        LastPiece.PromotionCanceled = true;
    }

    internal void ShowPromotionDialog()
    {
        UIController.Instance.ShowPromotionPanel();
    }

    internal void PitchBoard(float step)
    {
        // The previous rotation is saved so that an out-of-range step can be undone.
        var prevRot = BoardObj.transform.rotation;
        
        BoardObj.transform.Rotate(step, 0, 0);
        pitch += step;

        // Keeps pitch within 0 to 45. For example, with pitch at 0 a step of −5 makes pitch −5, so
        // the rotation is restored and pitch goes back to 0. A step inside the range is simply
        // applied and added.
        if (pitch < 0.0f)
        {
            pitch = 0.0f;
            BoardObj.transform.rotation = prevRot;
        }
        else if (pitch > 45.0f)
        {
            pitch = 45.0f;
            BoardObj.transform.rotation = prevRot;
        }
    }

    internal void FlipBoard()
    {
        Flipped = !Flipped;

        // Immediate flipping turns BoardSurface 180° about its Z axis. The animated path instead
        // turns BoardObj about its Y axis through RotateBoard.
        if (SettingsController.Instance.ImmediateBoardFlipping)
        {
            BoardSurface.transform.Rotate(0, 0, 180.0f);
        }
        else
        {
            StartCoroutine(RotateBoard());
        }
    }

    /// <summary>
    /// Turns BoardObj 5° about Y each pass until 180° is reached: 36 rotations, with one frame
    /// yielded between consecutive steps. A yielded value that is not a Unity yield instruction
    /// waits a single frame.
    /// </summary>
    IEnumerator RotateBoard()
    {
        float rotationAngle = 0;
        float rotationAngleTarget = 180;
        while (true)
        {
            rotationAngle += 5;
            BoardObj.transform.Rotate(0, 5, 0);
            if (rotationAngle >= rotationAngleTarget) { rotationAngle = 0; break; }
            yield return false;
        }
    }

    public int SenteRoyalCounter
    {
        get { return senteRoyalCounter; }
        set
        {
            senteRoyalCounter = value;
            // Setting the counter also refreshes its label, whose text is built here in English.
            SenteRoyalCounterText.text = "Sente royal count : " + value;
        }
    }

    public int GoteRoyalCounter
    {
        get { return goteRoyalCounter; }
        set
        {
            goteRoyalCounter = value;
            GoteRoyalCounterText.text = "Gote royal count : " + value;
        }
    }

    internal void SetCurrentPieceName(bool side, string name, bool selected = false)
    {
        // The colour is set before the null check, so even a cleared label shows the selection
        // colour.
        if (selected)
        {
            CurrentPieceLabelText.color = Color.yellow;
        }
        else
        {
            CurrentPieceLabelText.color = Color.white;
        }

        // A null name clears the label and stops there.
        if (name == null)
        {
            CurrentPieceLabelText.text = null;
            return;
        }

        var lang = TranslateController.Instance.CurrentLanguage;

        // The label is only rewritten in hotseat mode. In other game types a non-null name leaves
        // the previous text in place.
        if (StaticSettings.CurrentGameType == GameType.Hotseat)
        {
            CurrentPieceLabelText.text = (side ? Strings.UIGote.Get(lang) : Strings.UISente.Get(lang)) + " " + name;
        }

    }

    private void UpdateTurnInfo()
    {
        var lang = TranslateController.Instance.CurrentLanguage;

        // The move count is half the half-move count, using integer division: after 5 half moves
        // the label shows move 2.
        MoveCounterText.text = Strings.UIMoveCount.Get(lang) + HalfMoveCounter / 2;
        HalfMoveCounterText.text = Strings.UIHalfMoveCount.Get(lang) + HalfMoveCounter;
    }

    public void MakeTurnMP(bool success)
    {
    }

    public void NextTurn()
    {
        // Royal loss is checked before the turn flips. If either side has no royal piece, the game
        // ends and the method returns without advancing the turn or recomputing cells. Sente is
        // checked first, so when both counters are 0 the dialog reports Sente's loss.
        if (!IgnoreRoyalLoss)
        {
            if (SenteRoyalCounter == 0)
            {
                CurrentGameState = GameState.Ended;
                UIController.Instance.ShowEndGameDialog(true);

                return;
            }

            if (GoteRoyalCounter == 0)
            {
                CurrentGameState = GameState.Ended;
                UIController.Instance.ShowEndGameDialog(false);

                return;
            }
        }

        if (CurrentGameState == GameState.Ended)
        {
            PassInput = false;
        }

        // Flipping the turn before UpdateCells matters: UpdateCells uses TurnSide to decide which
        // side's cells count as attackers and which as protectors and moves.
        TurnSide = !TurnSide;

        HalfMoveCounter++;

        UpdateTurnInfo();
        UpdatePieces();
        // The list of possible moves that UpdateCells returns is not used here; the call is made
        // for its effect on cell and piece state.
        UpdateCells();
    }

    /// <summary>
    /// Maps each piece type to its lowercase notation letters; GetSFEN changes the case per side. A
    /// type not listed returns "ERROR".
    /// </summary>
    public string GetPieceCharacters(PieceType type)
    {
        switch (type)
        {
            case PieceType.Lance:
                return "l";
            case PieceType.FerociousLeopard:
                return "fl";
            case PieceType.CopperGeneral:
                return "c";
            case PieceType.SilverGeneral:
                return "s";
            case PieceType.GoldGeneral:
                return "g";
            case PieceType.King:
                return "k";
            case PieceType.DrunkElephant:
                return "de";
            case PieceType.ReverseChariot:
                return "rc";
            case PieceType.Bishop:
                return "b";
            case PieceType.BlindTiger:
                return "bt";
            case PieceType.Kirin:
                return "kr";
            case PieceType.Phoenix:
                return "ph";
            case PieceType.SideMover:
                return "sm";
            case PieceType.VerticalMover:
                return "vm";
            case PieceType.Rook:
                return "r";
            case PieceType.DragonHorse:
                return "dh";
            case PieceType.DragonKing:
                return "dk";
            case PieceType.Lion:
                return "ln";
            case PieceType.Queen:
                return "q";
            case PieceType.Pawn:
                return "p";
            case PieceType.GoBetween:
                return "gb";
        }

        return "ERROR";
    }

    /// <summary>
    /// Builds a position string row by row from j = 0. Rows are joined by '/', and the side to move
    /// is appended as "w " for Gote or "b " for Sente. Each piece is written as an optional '+' for
    /// promoted, then its letters (upper case for Sente, lower case for Gote) and a '_' separator.
    /// </summary>
    private string GetSFEN()
    {
        var sfenBuilder = new StringBuilder();

        for (var j = 0; j < Board.Height; j++)
        {
            var rowBuilder = new StringBuilder();
            // Counts consecutive empty tiles in the current row and is written as a number before
            // the next piece or at the row's end. For example, a Sente Lance at column 0 followed
            // by a Gote Lance at column 3 gives "L_2l_", while a fully empty row gives "12".
            var empty = 0;
            for (var i = 0; i < Board.Width; i++)
            {
                var tile = tiles[i, j].GetComponent<TileBehavior>();
                var pb = tile.Piece;
                if (pb == null)
                {
                    empty++;

                    if (i == Board.Width - 1)
                    {
                        rowBuilder.Append(empty);
                    }

                    continue;
                }

                if (empty > 0)
                {
                    rowBuilder.Append(empty);
                }

                if (pb.Promoted)
                {
                    rowBuilder.Append('+');
                }

                if (!pb.Side)
                {
                    rowBuilder.Append(GetPieceCharacters(pb.Type).ToUpper() + "_");
                }
                else
                {
                    rowBuilder.Append(GetPieceCharacters(pb.Type).ToLower() + "_");
                }

                empty = 0;
            }

            sfenBuilder.Append(rowBuilder);
            if (j != Board.Height - 1)
            {
                sfenBuilder.Append('/');
            }

        }

        return sfenBuilder + " " + (TurnSide ? "w " : "b ");
    }

    private void StandartInit()
    {
        // Puts the game in a fresh playable state: Sente to move, royal loss enforced and state
        // Normal.
        TurnSide = false;
        IgnoreRoyalLoss = false;
        CurrentGameState = GameState.Normal;
    }

    private void UpdatePieces(List<PieceBehavior> list)
    {
        foreach (var piece in list)
        {
            // Each piece gets its per-turn callback, Sente's list first and then Gote's through
            // the overload below.
            piece.OnNextTurn();
        }
    }

    public TileBehavior GetTile(int x, int y)
    {
        // There is no bounds check; coordinates outside 0..11 make the array access throw
        // IndexOutOfRangeException.
        return tiles[x, y].GetComponent<TileBehavior>();
    }

    private void UpdatePieces()
    {
        UpdatePieces(SentePieces);
        UpdatePieces(GotePieces);
    }

    public void Restart()
    {
        Okazaki = false;
        LionCaptureOneCell = false;

        // Each tile clears its own piece data before the piece lists and storage are reset.
        for (var i = 0; i < Board.Width; i++)
        {
            for (var j = 0; j < Board.Height; j++)
            {
                tiles[i, j].GetComponent<TileBehavior>().Clear();
            }
        }

        SentePieces.Clear();
        GotePieces.Clear();

        // Storage pieces have their game objects destroyed, since they are not attached to any
        // tile that Clear would handle.
        foreach (var pieceBehavior in GoteStorage)
        {
            Destroy(pieceBehavior.gameObject);
        }
        GoteStorage.Clear();

        foreach (var pieceBehavior in SenteStorage)
        {
            Destroy(pieceBehavior.gameObject);
        }
        SenteStorage.Clear();

        HalfMoveCounter = 0;

        TurnSide = false;
        // Both counters are reset before SetupPieces because CreatePiece only adds to them;
        // without the reset, a restarted standard game would show 2 royal pieces per side.
        SenteRoyalCounter = 0;
        GoteRoyalCounter = 0;

        Board.Clear();
        SetupPieces();
        UpdateTurnInfo();
        UpdateCells();
    }

    /// <summary>
    /// Prunes lion-related captures for one side's pieces, true meaning Gote. It must run after
    /// both UpdateCells side passes, because it reads the cells' Attackers and LineAttackers and
    /// the pieces' current cell sets.
    /// </summary>
    private void UpdateLionsCells(bool side)
    {
        var list = side ? GotePieces : SentePieces;
        foreach (var piece in list)
        {
            // Lion or promoted Kirin: a jump onto an enemy lion-like piece is removed when that
            // cell lists any attacker or line attacker. UpdateCells fills those lists from the
            // side not on turn, so for the side to move this means the target is defended.
            if (piece.Type == PieceType.Lion || (piece.Type == PieceType.Kirin && piece.Promoted))
            {
                // Cells are gathered first and removed in a second loop, so the collection being
                // enumerated is not changed while the loop runs.
                List<Cell> lionCellsToRemoveJump = new List<Cell>();

                foreach (var cell in piece.CurrentJumpCells)
                {
                    if (cell.Piece != null && cell.Piece.Side != side)
                    {
                        if (cell.Piece.Type == PieceType.Lion || (cell.Piece.Type == PieceType.Kirin && cell.Piece.Promoted))
                        {
                            if (cell.LineAttackers.Count > 0 || cell.Attackers.Count > 0)
                            {
                                lionCellsToRemoveJump.Add(cell);
                            }
                        }
                    }

                }

                foreach (var cellToRemove in lionCellsToRemoveJump)
                {
                    piece.RemoveJumpCell(cellToRemove);
                }
            }
            else if (Okazaki)
            {
                //because lions cannot be captured by other lions
                List<Cell> lionCellsToRemoveMove = new List<Cell>();
                List<Cell> lionCellsToRemoveJump = new List<Cell>();

                // For a non-lion piece with Okazaki on, both plain moves and jumps onto an enemy
                // lion-like piece are removed, whether or not that piece is defended.
                foreach (var cell in piece.CurrentMoveCells)
                {
                    if (cell.Piece != null && cell.Piece.Side != side)
                    {
                        if (cell.Piece.Type == PieceType.Lion || (cell.Piece.Type == PieceType.Kirin && cell.Piece.Promoted))
                        {
                            lionCellsToRemoveMove.Add(cell);
                        }
                    }
                }

                foreach (var cell in piece.CurrentJumpCells)
                {
                    if (cell.Piece != null && cell.Piece.Side != side)
                    {
                        if (cell.Piece.Type == PieceType.Lion || (cell.Piece.Type == PieceType.Kirin && cell.Piece.Promoted))
                        {
                            lionCellsToRemoveJump.Add(cell);
                        }
                    }
                }

                foreach (var cellToRemove in lionCellsToRemoveMove)
                {
                    piece.RemoveMoveCell(cellToRemove);
                }

                foreach (var cellToRemove in lionCellsToRemoveJump)
                {
                    piece.RemoveJumpCell(cellToRemove);
                }
            }
        }
    }

    /// <summary>
    /// Recomputes each piece of one side and records what it reaches on the cells. For the side not
    /// on turn, reached cells go into Attackers, or LineAttackers for CurrentProtectedCells. For
    /// the side on turn they go into Protectors or LineProtectors. Move, jump and lion cells of the
    /// side on turn also become entries in possibleMoves; protected and direct-protected cells
    /// never do.
    /// </summary>
    private void UpdateCells(bool side, List<Move> possibleMoves)
    {
        var list = side ? GotePieces : SentePieces;
        foreach (var piece in list)
        {
            // The piece's cell sets are cleared and rebuilt from its current tile before they are
            // read, so results from the previous turn are not carried over.
            piece.ClearCells();

            piece.UpdateCells();
            piece.UpdateMoves();

            var cell = piece.Tile.Cell;

            foreach (var c in piece.CurrentMoveCells)
            {
                if (side != TurnSide)
                {
                    // The stored entry is the model Piece on the piece's cell, not the
                    // PieceBehavior, so these lists hold Piece objects.
                    c.Attackers.Add(cell.Piece);
                }
                else
                {
                    c.Protectors.Add(cell.Piece);

                    possibleMoves.Add(new Move(cell, c));
                }
            }

            foreach (var c in piece.CurrentProtectedCells)
            {
                if (side != TurnSide)
                {
                    c.LineAttackers.Add(cell.Piece);
                }
                else
                {
                    c.LineProtectors.Add(cell.Piece);
                }
            }

            foreach (var c in piece.CurrentDirectProtectedCells)
            {
                if (side != TurnSide)
                {
                    c.Attackers.Add(cell.Piece);
                }
                else
                {
                    c.Protectors.Add(cell.Piece);
                }
            }

            foreach (var c in piece.CurrentJumpCells)
            {
                if (side != TurnSide)
                {
                    c.Attackers.Add(cell.Piece);
                }
                else
                {
                    c.Protectors.Add(cell.Piece);

                    possibleMoves.Add(new Move(cell, c));
                }
            }

            foreach (var c in piece.CurrentLionCells)
            {
                if (side != TurnSide)
                {
                    c.Attackers.Add(cell.Piece);
                }
                else
                {
                    c.Protectors.Add(cell.Piece);

                    possibleMoves.Add(new Move(cell, c));
                }
            }
        }
    }

    /// <summary>
    /// Public entry point for a full recomputation that drops the list of moves.
    /// </summary>
    public void UpdateCellsEx()
    {
        UpdateCells();
    }

    private List<Move> UpdateCells()
    {
        // The four lists on every cell are emptied first because the side passes only add to them;
        // skipping this would pile up entries from every earlier turn.
        for (var i = 0; i < Board.Width; i++)
        {
            for (var j = 0; j < Board.Height; j++)
            {
                var cell = Board[i, j];
                cell.Attackers.Clear();
                cell.LineAttackers.Clear();
                cell.Protectors.Clear();
                cell.LineProtectors.Clear();
            }
        }

        var possibleMoves = new List<Move>();
        // Both sides are processed before any lion pruning, so the Attackers data read by
        // UpdateLionsCells includes every piece. Only the side on turn adds to possibleMoves.
        UpdateCells(false, possibleMoves);
        UpdateCells(true, possibleMoves);

        UpdateLionsCells(false);
        UpdateLionsCells(true);

        // The pruning removes cells from the pieces only, so the moves built from those cells
        // are dropped here as well.
        possibleMoves.RemoveAll(m => !m.From.Piece.Behavior.CurrentMoveCells.Contains(m.Dest)
            && !m.From.Piece.Behavior.CurrentJumpCells.Contains(m.Dest)
            && !m.From.Piece.Behavior.CurrentLionCells.Contains(m.Dest));

        // Both rule flags apply to one recomputation only and are cleared here, so any code that
        // needs them must set them again before the next call.
        Okazaki = false;
        LionCaptureOneCell = false;

        // Returns the moves of the side on turn, each pointing from the piece's cell to a
        // destination it can still reach after pruning.
        return possibleMoves;
    }

    public void RemovePiece(PieceBehavior piece)
    {
        // Clears only the Board model cell and removes the piece from its side list. The tile's
        // references, the game object and the royal counters are not changed here.
        Board[piece.X, piece.Y].Piece = null;

        if (piece.Side)
        {
            GotePieces.Remove(piece);
        }
        else
        {
            SentePieces.Remove(piece);
        }
    }

    /// <summary>
    /// Creates a piece at (x, y) for the given side and wires it into the tile, the Board model and
    /// the side list. The tiles must already exist and x and y must lie in 0..11. A piece already
    /// on that cell has its tile and model references replaced.
    /// </summary>
    public void CreatePiece(int x, int y, bool side, PieceType type, bool promoted = false)
    {
        // Uses the same grid offsets as the tiles but raised 1.10 above the controller, so the
        // piece rests on its tile.
        var newPosition = transform.position - new Vector3(x * tileWidth + halfTileWidth, -1.10f, y * tileHeight + halfTileHeight);
        var piece = Instantiate(PiecePrefab, newPosition, Quaternion.identity);

        piece.transform.parent = gameObject.transform;

        var pieceBehavior = piece.GetComponent<PieceBehavior>();

        pieceBehavior.Renderer = piece.GetComponent<MeshRenderer>();
        pieceBehavior.Side = side;
        pieceBehavior.Type = type;
        pieceBehavior.Tile = tiles[x, y].GetComponent<TileBehavior>();

        // The behavior is promoted only when its type can be promoted. The model Piece created
        // below still records the promoted argument as it was passed.
        if (promoted && pieceBehavior.Promotable)
        {
            pieceBehavior.PromoteImmediate(true);
        }

        // A King, or a DrunkElephant created promoted, counts as a royal piece for its side, and
        // NextTurn checks these counts.
        if (type == PieceType.King || (type == PieceType.DrunkElephant && promoted))
        {
            if (side)
            {
                GoteRoyalCounter++;
            }
            else
            {
                SenteRoyalCounter++;
            }
        }

        var tileBehavior = tiles[x, y].GetComponent<TileBehavior>();

        tileBehavior.PieceObj = piece;
        tileBehavior.Piece = pieceBehavior;
        // A new model Piece is created for the cell, holding type, side, promoted flag and a link
        // back to the behavior. UpdateCells later reads Piece.Behavior through it.
        Board.Cells[x, y].Piece = new Piece(type, side, promoted, pieceBehavior);

        if (side)
        {
            GotePieces.Add(pieceBehavior);
        }
        else
        {
            SentePieces.Add(pieceBehavior);
        }
    }

    public enum PieceStyle
    {
        Kanjii,
        Western
    }
}
