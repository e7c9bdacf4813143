/*
 * Counts a pawn's fellow colonists, either the free colonists on its own player home map or all
 * living colonists in the world pawn list.
 */
using System.Linq;
using Verse;

namespace RimKyn.Kyndred
{
    public static class PawnUtil
    {
        public static int GetColonySizeOnMap(Pawn pawn)
        {
            // A null pawn, a pawn with no map, or a non-home map all give 0.
            if (!(pawn != null  && pawn.Map != null && pawn.Map.IsPlayerHome))
                return 0;
            return pawn.Map.mapPawns.FreeColonists.Count;
        }
        
        public static int GetColonySizeOnAnyMap(Pawn pawn)
        {
            if (pawn == null || pawn.Map == null)
                return 0;
            // The pawn's own map only has to exist and plays no part in the count.
            return Find.WorldPawns.AllPawnsAlive.Where(p => p.IsColonist).Count();
        }
    }
}
