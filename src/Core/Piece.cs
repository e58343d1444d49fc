using System;
using Core.MoveGenerators;

namespace Core
{
    public class Piece
    {
        /// <summary>
        /// Тип фигуры из перечисления PieceType
        /// Повышенная фигура - фигура принадлежащая промоушену - 3 ряд по вертикали для игроков
        /// </summary>
        public PieceType Type;
        /// <summary> Указывает за какого игрока выбрана фигура </summary>
        public bool Side;
        /// <summary> Указывает является ли фигура повышенной </summary>
        public bool Promoted;
        /// <summary> Контейнер с генераторами возможных ходов и событий фигуры </summary>
        public PieceBehavior Behavior;

        public Piece(PieceType type, bool side, bool promoted, PieceBehavior behavior)
        {
            Type = type;
            Side = side;
            Promoted = promoted;
            Behavior = behavior;
        }
        /// <summary>
        /// Генерация стоимости фигуры
        /// </summary>
        public int GetCost()
        {
            switch (Type)
            {
                case PieceType.Lance: if (Promoted) return 300; else return 150;
                case PieceType.FerociousLeopard: return 160;
                case PieceType.CopperGeneral: return 150;
                case PieceType.SilverGeneral: return 160;
                case PieceType.GoldGeneral: return 170;
                case PieceType.King: return 1000000;
                case PieceType.DrunkElephant: if (Promoted) return 1000000; else return 180;
                case PieceType.ReverseChariot: return 160;
                case PieceType.Bishop: return 500;
                case PieceType.BlindTiger: return 180;
                case PieceType.Kirin: return 200;
                case PieceType.Phoenix: return 200;
                case PieceType.SideMover: return 300;
                case PieceType.VerticalMover: return 300;
                case PieceType.Rook: if (Promoted) return 800; else return 600;
                case PieceType.DragonHorse: if (Promoted) return 1000; else return 700;
                case PieceType.DragonKing: if (Promoted) return 1100; else return 800;
                case PieceType.Lion: return 2000;
                case PieceType.Queen: return 1500;
                case PieceType.Pawn: if (Promoted) return 170; else return 100;
                case PieceType.GoBetween: if (Promoted) return 180; else return 100;
                default: return 0;
            }
        }
    }
}
