/*
 * Queen moves slide in all eight directions through the six Fill helpers: left, right, front, back
 * and both diagonal pairs. Only the standard, direct-protect and protect lists receive cells, and
 * no promoted form is overridden.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
    public class QueenGenerator : MoveGenerator
    {
        public QueenGenerator() { }


        public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            FillLeft(start, side, standart, directProtect, protect);
            FillRight(start, side, standart, directProtect, protect);
            FillFront(start, side, standart, directProtect, protect);
            FillBack(start, side, standart, directProtect, protect);
            FillFrontDiagonals(start, side, standart, directProtect, protect);
            FillBackDiagonals(start, side, standart, directProtect, protect);
        }
    }
}
