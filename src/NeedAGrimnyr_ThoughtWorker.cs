/*
 * Gives pawns that carry the RimKyn_Traits_Base hediff a mood stage when no living colonist on their
 * map or in the world pawn list carries the Grimnyr hediff. The override returns inactive when the thought is
 * nullified and otherwise returns the state that CurrentThoughtState gives.
 */
using System.Linq;
using Verse;
using RimWorld;

namespace RimKyn.Kyndred;

public class NeedAGrimnyr_ThoughtWorker : ThoughtWorker
{
    public static ThoughtState CurrentThoughtState(Pawn pawn)
    {
        // check pawn for hediff base
        Hediff hediff = pawn.health.hediffSet.GetFirstHediffOfDef(DefDatabase<HediffDef>.GetNamed("RimKyn_Traits_Base"));
        // proceed if hediff found
        if (hediff == null)
            return ThoughtState.Inactive;
        // check if kyndred has grimnyr on colony
        int kyndredGrimnyrCount = Find.WorldPawns.AllPawnsAlive.Union(pawn.Map?.mapPawns.AllPawns ?? new()).Count(p => p.IsColonist && p.health.hediffSet.GetFirstHediffOfDef(RKDefOf.RimKyn_Traits_Grimnyr) != null);
        // A count of zero yields stage 1, and stage 0 is never returned here.
        if (kyndredGrimnyrCount < 1)
            return ThoughtState.ActiveAtStage(1);
        return ThoughtState.Inactive;
    }

    protected override ThoughtState CurrentStateInternal(Pawn p)
    {
        if (ThoughtUtility.ThoughtNullified(p, def))
            return ThoughtState.Inactive;
        return CurrentThoughtState(p);
    }

}
