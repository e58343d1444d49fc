/*
 * Enumerations shared by game code: piece kinds, with Unknown first, plus game type and interface
 * language in a second namespace.
 */
namespace Core{public enum PieceType { Unknown, Lance, FerociousLeopard, CopperGeneral, SilverGeneral, GoldGeneral, King, DrunkElephant, ReverseChariot,  Bishop, BlindTiger, Kirin, Phoenix, SideMover, VerticalMover, 
        Rook, DragonHorse, DragonKing, Lion, Queen, Pawn, GoBetween
    }
}
namespace Assets.Internal {
    public enum GameType { Unknown, Hotseat }
    public enum Language { English, Russian }
}
