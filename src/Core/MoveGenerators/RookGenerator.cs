/*
 * Rook slides along all four orthogonal lines. Its promoted form repeats the same four slides and
 * adds a single step onto each of the four diagonal neighbours, all filed as standard moves.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
    public class RookGenerator : MoveGenerator
    {
        public RookGenerator() { }


        public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {

            FillFront(start, side, standart, directProtect, protect);
            FillBack(start, side, standart, directProtect, protect);
            FillLeft(start, side, standart, directProtect, protect);
            FillRight(start, side, standart, directProtect, protect);

        }

        public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            FillFront(start, side, standart, directProtect, protect);
            FillBack(start, side, standart, directProtect, protect);
            FillLeft(start, side, standart, directProtect, protect);
            FillRight(start, side, standart, directProtect, protect);

            // These diagonals are single-cell AddCell calls rather than FillFrontDiagonals or
            // FillBackDiagonals, so the promoted rook does not slide diagonally. All four corners
            // are used directly, whatever the side.
            AddCell(start.TopLeft, side, standart, directProtect, protect, false);
            AddCell(start.TopRight, side, standart, directProtect, protect, false);
            AddCell(start.BottomLeft, side, standart, directProtect, protect, false);
            AddCell(start.BottomRight, side, standart, directProtect, protect, false);
        }
    }
}
