/*
 * Delegates lion movement to the shared base routines: GetMoves forwards to AddLionMoves, and
 * GetPostLionMoves forwards to AddLionAfterMoves. KirinGenerator's promoted form calls the same
 * pair, so changing those routines affects both pieces.
 */
using System.Collections.Generic;

namespace Core.MoveGenerators
{
    public class LionGenerator : MoveGenerator
    {
        public LionGenerator() { }

        public override void GetMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, List<Cell> jumps, List<Cell> lion)
        {
            AddLionMoves(start, side, standart, directProtect, protect, jumps, lion);
        }

        public override void GetPostLionMoves(Cell start, bool side, List<Cell> standart, List<Cell> directProtect, List<Cell> protect, bool direction = false)
        {
            AddLionAfterMoves(start, side, standart, directProtect, protect);
        }
    }
}
