/*
 * Reads a pawn's traits by def name string, so it can list all trait def names, test for one
 * trait, fetch it or read its degree. Each method returns an empty list, false, null or 0 when the
 * pawn, its story or its trait set is null. An unknown name resolves through GetNamedSilentFail to
 * no trait rather than an error.
 */
using System.Collections.Generic;
using System.Linq;
using RimWorld;
using Verse;
namespace RimKyn.Kyndred
{
    public static class TraitUtil
    {
        public static class PawnTraits
        {
            public static List<string> GetTraitDefNames(Pawn pawn)
            {
                if (pawn?.story?.traits == null)
                    return new List<string>();
                // Builds a new list on each call.
                return pawn.story.traits.allTraits.Select(t => t.def.defName).ToList();
            }

            public static bool HasTrait(Pawn pawn, string traitDefName)
            {
                if (pawn?.story?.traits == null)
                    return false;
                TraitDef traitDef = DefDatabase<TraitDef>.GetNamedSilentFail(traitDefName);
                return traitDef != null && pawn.story.traits.HasTrait(traitDef);
            }

            public static Trait GetTrait(Pawn pawn, string traitDefName)
            {
                if (pawn?.story?.traits == null)
                    return null;
                TraitDef traitDef = DefDatabase<TraitDef>.GetNamedSilentFail(traitDefName);
                return traitDef == null ? null : pawn.story.traits.GetTrait(traitDef);
            }

            public static int GetTraitDegree(Pawn pawn, string traitDefName)
            {
                Trait trait = GetTrait(pawn, traitDefName);
                // A missing trait and a trait of degree 0 both give 0, so an unknown name also
                // returns 0.
                return trait?.Degree ?? 0;
            }
        }
    }
}
