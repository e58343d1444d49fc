/*
 * Exposes the Inspector-set textures through a static Instance that Awake fills, so piece and tile
 * code can read them without holding a reference; an instance that wakes later replaces an earlier
 * one.
 */
using UnityEngine;

/// <summary>
/// Holds the piece textures of both styles (the second of each pair is Western) and the tile
/// mark textures, set in the Inspector.
/// </summary>
public class TextureController : MonoBehaviour {
    public static TextureController Instance;

    /// <summary>
    /// Each line pairs one piece kind's two styles; the tests see names ending in Texture for the
    /// first style and in Texture2 for the switched one.
    /// </summary>
    public Texture2D PawnTexture, PawnTexture2;
    public Texture2D QueenTexture, QueenTexture2;
    public Texture2D LanceTexture, LanceTexture2;
    public Texture2D ReverseChariotTexture, ReverseChariotTexture2;
    public Texture2D LionTexture, LionTexture2;
    public Texture2D GoBetweenTexture, GoBetweenTexture2;
    public Texture2D DrunkElephantTexture, DrunkElephantTexture2;
    public Texture2D KingTexture, KingTexture2;
    public Texture2D RookTexture, RookTexture2;
    public Texture2D DragonKingTexture, DragonKingTexture2;
    public Texture2D BishopTexture, BishopTexture2;
    public Texture2D DragonHorseTexture, DragonHorseTexture2;
    public Texture2D SideMoverTexture, SideMoverTexture2;
    public Texture2D VerticalMoverTexture, VerticalMoverTexture2;
    public Texture2D KirinTexture, KirinTexture2;
    public Texture2D PhoenixTexture, PhoenixTexture2;
    public Texture2D BlindTigerTexture, BlindTigerTexture2;
    public Texture2D FerociousLeopardTexture, FerociousLeopardTexture2;
    public Texture2D CopperTexture, CopperTexture2;
    public Texture2D SilverTexture, SilverTexture2;
    public Texture2D GoldTexture, GoldTexture2;

    public Texture2D StandartMoveMarkTex;
    public Texture2D JumpMoveMarkTex;
    public Texture2D LionMoveMarkTex;
    public Texture2D TileTex;

    /// <summary>
    /// Instance stays null until this Awake runs, so any reader has to run after this object wakes.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }
}
