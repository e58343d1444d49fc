/*
 * Lance moves slide forward for the piece's side through FillFront. Promoted, the lance also
 * slides backward and along both forward diagonals. All results go into the standard,
 * direct-protect and protect lists; the jumps and lion lists stay untouched.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
    public class LanceGenerator : MoveGenerator
    {
        public LanceGenerator() { }


        public override void GetMoves(Cell pieceTile, bool pieceSide, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            FillFront(pieceTile, pieceSide, standart, directProtect, protect);
        }

        public override void GetPromotionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            FillFront(start, side, standart, directProtect, protect);
            FillBack(start, side, standart, directProtect, protect);
            FillFrontDiagonals(start, side, standart, directProtect, protect);
        }
    }
}
