/*
 * Picks a mood stage from the number of free colonists on a pawn's home map, but only for pawns
 * carrying the RimKyn_Traits_Base hediff. The worker override returns inactive when the thought is
 * nullified and otherwise returns the state that CurrentThoughtState gives.
 */
using Verse;
using RimWorld;

namespace RimKyn.Kyndred;

public class PopulationSizeKyndred_ThoughtWorker : ThoughtWorker{
    public static ThoughtState CurrentThoughtState(Pawn pawn)
    {
        // check pawn for hediff base
        Hediff hediff = pawn.health.hediffSet.GetFirstHediffOfDef(DefDatabase<HediffDef>.GetNamed("RimKyn_Traits_Base"));
        // proceed if hediff found
        if (hediff == null)
        return ThoughtState.Inactive;
        // check current size of colony in pawns current map
        int ColonySizeOnMap = PawnUtil.GetColonySizeOnMap(pawn);
        // Checks run from the largest count down, so 25 colonists give stage 3, 12 give stage 2
        // and 7 give stage 1.
        if (ColonySizeOnMap >= 20) // max pop
        return ThoughtState.ActiveAtStage(3);
        if (ColonySizeOnMap > 9) // more than 9 people
        return ThoughtState.ActiveAtStage(2);
        if (ColonySizeOnMap > 4) // more than 4 people
        return ThoughtState.ActiveAtStage(1);
        // A pawn that is not on a player home map counts as 0 and so also gets stage 0.
        if (ColonySizeOnMap < 2) // fewer than 2 people
        return ThoughtState.ActiveAtStage(0);
        // Counts of 2 to 4 fall through to here, so three colonists give no thought.
        return ThoughtState.Inactive;
    }

    protected override ThoughtState CurrentStateInternal(Pawn p){
        if (ThoughtUtility.ThoughtNullified(p, def))
            return ThoughtState.Inactive;
        return CurrentThoughtState(p);
    }
    
}
