/*
 * Holds defs that RimWorld fills at load by matching these field names to def names.
 */
using Verse;
using RimWorld;


namespace RimKyn.Kyndred{

    [DefOf]
    public static class RKDefOf{
        public static HediffDef RimKyn_Traits_Grimnyr;
        
        public static ThoughtDef RimKyn_NeedAGrimnyr;
        public static ThoughtDef RimKyn_PopulationSizeKyndred;

    }

}
