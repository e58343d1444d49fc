/*
 * Silver general steps one cell onto each diagonal and one cell straight forward, with forward
 * chosen by side. Promoted, it slides forward and backward and steps one cell left or right.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
    public class SilverGenerator : MoveGenerator
    {
        public SilverGenerator() { }


        public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {

            AddCell(start.TopLeft, side, standart, directProtect, protect, false);
            AddCell(start.TopRight, side, standart, directProtect, protect, false);
            AddCell(start.BottomLeft, side, standart, directProtect, protect, false);
            AddCell(start.BottomRight, side, standart, directProtect, protect, false);

            // Side true is the Bottom-moving side, as in PawnGenerator. For example, a false-side
            // silver adds TopLeft, TopRight, BottomLeft, BottomRight and Top, five targets.
            if (side == true)
            {
                AddCell(start.Bottom, side, standart, directProtect, protect, false);
            }
            else
            {
                AddCell(start.Top, side, standart, directProtect, protect, false);
            }

        }
        public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            FillFront(start, side, standart, directProtect, protect);
            FillBack(start, side, standart, directProtect, protect);
            AddCell(start.Left, side, standart, directProtect, protect, false);
            AddCell(start.Right, side, standart, directProtect, protect, false);
        }
    }
}
