/*
 * Pawn moves one cell forward, and forward depends on side: side true steps to Bottom and side
 * false steps to Top. The promoted form steps one cell orthogonally in all four directions and one
 * cell diagonally forward, using the same side rule.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
    public class PawnGenerator : MoveGenerator
    {
        public PawnGenerator() { }

        public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            // Side true treats Bottom as forward; SilverGenerator uses the same convention.
            if (side)
                AddCell(start.Bottom, side, standart, directProtect, protect, false);
            else
                AddCell(start.Top, side, standart, directProtect, protect, false);
        }
        public override void GetPromotionMoves(Cell pieceTile, bool pieceSide, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            AddCell(pieceTile.Top, pieceSide, standart, directProtect, protect, false);
            AddCell(pieceTile.Bottom, pieceSide, standart, directProtect, protect, false);
            AddCell(pieceTile.Left, pieceSide, standart, directProtect, protect, false);
            AddCell(pieceTile.Right, pieceSide, standart, directProtect, protect, false);
            // The side is passed as a literal in each branch, matching pieceSide there. For a
            // false-side pawn the extra diagonals are TopLeft and TopRight, which gives six
            // targets in total.
            if (pieceSide == false)
            {
                AddCell(pieceTile.TopLeft, false, standart, directProtect, protect, false);
                AddCell(pieceTile.TopRight, false, standart, directProtect, protect, false);
            }
            else
            {

                AddCell(pieceTile.BottomLeft, true, standart, directProtect, protect, false);
                AddCell(pieceTile.BottomRight, true, standart, directProtect, protect, false);
            }
        }
    }
}
