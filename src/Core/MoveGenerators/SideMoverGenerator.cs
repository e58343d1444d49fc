/*
 * Side mover slides left and right and steps one cell up or down. Promoted, it drops the vertical
 * step and slides along both diagonal pairs as well as left and right.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
    public class SideMoverGenerator : MoveGenerator
    {
        public SideMoverGenerator() { }


        public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {

            // Top and Bottom are both added, so this single vertical step is the same for either
            // side.
            AddCell(start.Top, side, standart, directProtect, protect, false);
            AddCell(start.Bottom, side, standart, directProtect, protect, false);

            FillLeft(start, side, standart, directProtect, protect);
            FillRight(start, side, standart, directProtect, protect);

        }

        public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            FillFrontDiagonals(start, side, standart, directProtect, protect);
            FillBackDiagonals(start, side, standart, directProtect, protect);
            FillLeft(start, side, standart, directProtect, protect);
            FillRight(start, side, standart, directProtect, protect);
        }
    }
}
