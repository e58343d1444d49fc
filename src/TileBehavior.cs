/*
 * A board tile that holds its cell and grid position, shows move markers and turns pointer events
 * into piece selection and moves. Hovering writes the 1-based coordinates, attacker and protector
 * counts and, when nothing is selected, the hovered piece name to the UI. Clicking a piece of the
 * side to move selects it; otherwise the click is matched against the selected piece's normal,
 * jump and then lion move lists, and the first match calls MoveTo. Lion moves first set static
 * PieceBehavior flags. Start caches the renderer and material, so the marker setters and Clear
 * need it to have run.
 */
using Core;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class TileBehavior : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {

    /// <summary>
    /// Grid coordinates copied from the cell in Init; they stay 0 until Init runs.
    /// </summary>
    private int x;
    private int y;

    public Cell Cell;

    /// <summary>
    /// Links to the eight neighbouring tiles; this class declares them but neither fills nor reads
    /// them.
    /// </summary>
    internal TileBehavior Top;
    internal TileBehavior Bottom;
    internal TileBehavior Left;
    internal TileBehavior Right;

    internal TileBehavior TopLeft;
    internal TileBehavior TopRight;

    internal TileBehavior BottomLeft;
    internal TileBehavior BottomRight;

    /// <summary>
    /// Renderer and its per-tile material instance, cached in Start; the marker setters, Clear and
    /// hover all use them, so they require Start to have run.
    /// </summary>
    private MeshRenderer mesh_renderer;

    private Material mesh_material;

    private bool marked;
    private bool marked_for_jump;
    private bool marked_for_lion;

    public int X {
        get { return x; }
    }

    public int Y {
        get { return y; }
    }

    public PieceBehavior Piece { get; set; }
    public GameObject PieceObj { get; set; }

    public void Init (Cell cell) {
        Cell = cell;

        x = cell.X;
        y = cell.Y; 
    }

    /// <summary>
    /// Writes texture and tint on this tile's own material, leaving other tiles unchanged.
    /// </summary>
    private void SetMaterialTexture (Texture2D texture, Color color) {
        mesh_material.SetTexture ( "_MainTex", texture );
        mesh_material.SetColor ( "_Color", color );
    }

    /// <summary>
    /// True shows the standard move texture with a white tint and turns the renderer on; false
    /// restores the plain tile texture and red tint and hides it. All three marker properties share
    /// one renderer, so setting any one to false hides the tile even if another flag is still true.
    /// </summary>
    public bool Marked {
        get { return marked; }
        set {
            marked = value;
            if (value) {
                SetMaterialTexture ( TextureController.Instance.StandartMoveMarkTex, Color.white );
                mesh_renderer.enabled = true;
            } else {
                SetMaterialTexture ( TextureController.Instance.TileTex, Color.red );
                mesh_renderer.enabled = false;
            }
        }
    }

    /// <summary>
    /// Same pattern as Marked, with the jump texture.
    /// </summary>
    public bool MarkedForJump {
        get { return marked_for_jump; }
        set {
            marked_for_jump = value;
            if (value) {
                SetMaterialTexture ( TextureController.Instance.JumpMoveMarkTex, Color.white );
                mesh_renderer.enabled = true;
            } else {
                SetMaterialTexture ( TextureController.Instance.TileTex, Color.red );
                mesh_renderer.enabled = false;
            }
        }
    }

    /// <summary>
    /// Same pattern as Marked, with the lion move texture.
    /// </summary>
    public bool MarkedForLionMove {
        get { return marked_for_lion; }
        set {
            marked_for_lion = value;
            if (value) {
                SetMaterialTexture ( TextureController.Instance.LionMoveMarkTex, Color.white );
                mesh_renderer.enabled = true;
            } else {
                SetMaterialTexture ( TextureController.Instance.TileTex, Color.red );
                mesh_renderer.enabled = false;
            }
        }
    }

    /// <summary>
    /// Destroys the piece object and drops both references, then resets the look and writes the
    /// three flags directly, bypassing the setters. Piece is nulled only when PieceObj is set.
    /// </summary>
    public void Clear () {
        if (PieceObj != null) {
            Destroy ( PieceObj );
            Piece = null;
            PieceObj = null;
        }

        SetMaterialTexture ( TextureController.Instance.TileTex, Color.red );
        mesh_renderer.enabled = false;
        marked = false;
        marked_for_jump = false;
        marked_for_lion = false;
    }

    private void Start () {
        mesh_renderer = GetComponent<MeshRenderer> ();
        mesh_material = mesh_renderer.material;
        mesh_material.SetColor ( "_Color", Color.red );
    }

    /// <summary>
    /// Ignored while PassInput is true. Coordinates are shown 1-based: the tile at X 0, Y 4 shows
    /// "1,5".
    /// </summary>
    public void OnPointerEnter( PointerEventData eventData ) {
        if (!GameplayController.Instance.PassInput) {
            mesh_renderer.enabled = true;
            UIController.Instance.TileInfoText.text = ( X + 1 ) + ","+ ( Y + 1 );
            UIController.Instance.SetAttackers ( Cell.Attackers.Count );
            UIController.Instance.SetProtectors ( Cell.Protectors.Count );
            //если не выделена фигура, то обновляем тайлинфо на случай если там фигура
            if (PieceBehavior.CurrentSelectedPiece == null) {
                if (Piece != null) {
                    Assets.Internal.Language lang = TranslateController.Instance.CurrentLanguage;
                    // A promoted piece shows both names: PromotedName "Dragon King" and Name
                    // "Rook" give "Dragon King(promoted Rook)".
                    if (Piece.Promoted) {
                        GameplayController.Instance.SetCurrentPieceName ( Piece.Side, Piece.PromotedName.Get ( lang ) + "(promoted " + Piece.Name.Get (lang) + ")" );
                    } else {
                        GameplayController.Instance.SetCurrentPieceName ( Piece.Side, Piece.Name.Get ( lang ) );
                    }
                } else {
                    GameplayController.Instance.SetCurrentPieceName ( false, null );
                }
            }
        }
    }

    public void OnPointerExit( PointerEventData eventData ) {
        // Text is cleared even when PassInput blocked the matching enter.
        if (UIController.Instance.TileInfoText != null) {
            UIController.Instance.TileInfoText.text = null;
        }

        // The renderer stays on while any marker flag is set, so markers survive the pointer
        // leaving; otherwise the hover highlight is hidden.
        if (!Marked && !MarkedForJump && !MarkedForLionMove)
            mesh_renderer.enabled = false;
    }

    /// <summary>
    /// Needs a non-null Piece; both callers check it first. selected is passed on to
    /// SetCurrentPieceName.
    /// </summary>
    private void UpdateTileInfoPanel(bool selected = false) {
        Assets.Internal.Language lang = TranslateController.Instance.CurrentLanguage;
        if (Piece.Promoted) {
            GameplayController.Instance.SetCurrentPieceName ( Piece.Side, Piece.PromotedName.Get ( lang ) + "(promoted " + Piece.Name.Get (lang) + ")", selected );
        } else {
            GameplayController.Instance.SetCurrentPieceName ( Piece.Side, Piece.Name.Get ( lang ), selected );
        }
    }

    public void OnPointerClick( PointerEventData eventData ) {
        GameplayController controller = GameplayController.Instance;
        // While the promotion choice is open, a click only refreshes the piece name and can
        // neither select nor move.
        if (UIController.Instance.PromotionDialogShowed) {
            if (Piece != null) {
                UpdateTileInfoPanel ();
            }

            return;
        }
        if (!GameplayController.Instance.PassInput) {
            //если выделена текущая фигура
            if (Piece != null && Piece.Side == controller.TurnSide && PieceBehavior.LionMoveOneProcess == false) {
                Piece.Select ();
                // After Select, a null CurrentSelectedPiece means the piece was not left selected,
                // so the panel is updated without the selected flag.
                if (PieceBehavior.CurrentSelectedPiece == null) {
                    UpdateTileInfoPanel ();
                } else {
                    UpdateTileInfoPanel (true);
                }
                controller.LastPiece = Piece;
            } else {
                //если не выделена фигура

                PieceBehavior selected = PieceBehavior.CurrentSelectedPiece;
                if (selected != null) {
                    // Set by the first list containing this tile, so later lists are skipped:
                    // normal moves, then jumps, then lion moves.
                    bool moved = false;
                    //проверяем возможные ходы и в случае если этот ход доступен - делаем ход
                    if (selected.CurrentMoves != null) {
                        if (selected.CurrentMoves.Contains ( this )) {
                            selected.MoveTo ( this );
                            moved = true;
                        }
                    }

                    if (!moved) {
                        if (selected.CurrentJumpMoves != null) {
                            if (selected.CurrentJumpMoves.Contains ( this )) {
                                selected.MoveTo ( this );
                                moved = true;
                            }
                        }
                    }

                    if (!moved) {
                        if (selected.CurrentLionMoves != null) {
                            if (selected.CurrentLionMoves.Contains ( this )) {
                                // For DragonKing the direction depends on side and file. Side
                                // false at X 5: clicking X 6 sets false, X 4 or X 5 sets true.
                                // Side true is mirrored: a lower X sets false, an equal or higher
                                // X sets true.
                                if (selected.Type == PieceType.DragonKing) {
                                    if (selected.Side == false) {
                                        if (selected.X < this.X) {
                                            PieceBehavior.SoaringEagleDirection = false;
                                        } else {
                                            PieceBehavior.SoaringEagleDirection = true;
                                        }
                                    } else {
                                        if (selected.X > this.X) {
                                            PieceBehavior.SoaringEagleDirection = false;
                                        } else {
                                            PieceBehavior.SoaringEagleDirection = true;
                                        }
                                    }
                                }

                                // Flags are set before MoveTo so it runs as the first step of a
                                // lion move; the LionMoveOneProcess check above then keeps later
                                // clicks in the move branch.
                                PieceBehavior.LionMoveOneProcess = true;
                                PieceBehavior.LionMoveCounter = 1;
                                selected.MoveTo ( this );
                            }
                        }
                    }
                }
            }

            // After a click on a tile with no marker, the tint goes back to red.
            if (!Marked && !MarkedForJump && !MarkedForLionMove)
                mesh_material.SetColor ( "_Color", Color.red );
        }
    }

    private void Update () {

    }
}
