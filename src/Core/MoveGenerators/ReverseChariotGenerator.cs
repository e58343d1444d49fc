/*
 * Reverse chariot slides forward and backward along its line through FillFront and FillBack. The
 * promoted form keeps both slides and adds sliding along the two backward diagonals, with every
 * result going into the standard, direct-protect and protect lists.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
    public class ReverseChariotGenerator : MoveGenerator
    {
        public ReverseChariotGenerator() { }

        public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            FillFront(start, side, standart, directProtect, protect);
            FillBack(start, side, standart, directProtect, protect);
        }

        public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            FillFront(start, side, standart, directProtect, protect);
            FillBack(start, side, standart, directProtect, protect);
            FillBackDiagonals(start, side, standart, directProtect, protect);
        }
    }
}
