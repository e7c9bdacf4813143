/*
 * Makes a hediff from the "Slowed" def at severity 1 and adds it to the health of the given pawn.
 */
using Verse;
using RimWorld;
namespace RimKyn.Kyndred
{
    public class HediffUtil
    {
        public void ApplyHediff(Pawn pawn)
        {
            HediffDef def = DefDatabase<HediffDef>.GetNamed("Slowed");
            Hediff hediff = HediffMaker.MakeHediff(def, pawn);
            hediff.Severity = 1f;
            pawn.health.AddHediff(hediff, null, null, null);
        }
    }
}
