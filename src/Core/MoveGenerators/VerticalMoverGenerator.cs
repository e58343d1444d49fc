/*
 * Vertical mover slides forward and backward and steps one cell left or right. Promoted, it loses
 * the sideways step and slides along all four diagonals as well as forward and backward.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
    public class VerticalMoverGenerator : MoveGenerator
    {
        public VerticalMoverGenerator() { }


        public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            // Left and Right are single steps; only the vertical lines use the sliding Fill
            // helpers.
            AddCell(start.Left, side, standart, directProtect, protect, false);
            AddCell(start.Right, side, standart, directProtect, protect, false);

            FillFront(start, side, standart, directProtect, protect);
            FillBack(start, side, standart, directProtect, protect);
        }

        public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            FillFrontDiagonals(start, side, standart, directProtect, protect);
            FillBackDiagonals(start, side, standart, directProtect, protect);

            FillFront(start, side, standart, directProtect, protect);
            FillBack(start, side, standart, directProtect, protect);
        }
    }
}
