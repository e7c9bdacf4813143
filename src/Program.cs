/*
 * Plays the game's part: loads the mod's Defs, puts one colonist per argument on a player home map,
 * prints what the mod gives for each, then applies Slowed to the first colonist.
 */
using System;
using System.Linq;
using RimWorld;
using Verse;

namespace RimKyn.Kyndred
{
    internal class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: Name:item,... per colonist (item: hediff def name or TraitName=degree)");
                return;
            }
            ModLoader.LoadMod(AppContext.BaseDirectory, typeof(Program).Assembly);
            Map map = new() { IsPlayerHome = true };
            foreach (string[] parts in args.Select(arg => arg.Split(':')))
            {
                Pawn pawn = new() { Name = parts[0], IsColonist = true, Map = map };
                foreach (string[] item in parts[1].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(i => i.Split('=')))
                    if (item.Length == 1)
                        pawn.health.AddHediff(HediffMaker.MakeHediff(DefDatabase<HediffDef>.GetNamed(item[0]), pawn), null, null, null);
                    else
                    {
                        TraitDef def = DefDatabase<TraitDef>.GetNamedSilentFail(item[0]) ?? new TraitDef { defName = item[0] };
                        DefDatabase<TraitDef>.Add(def);
                        pawn.story.traits.allTraits.Add(new Trait { def = def, Degree = int.Parse(item[1]) });
                    }
                map.mapPawns.AllPawns.Add(pawn);
                Find.WorldPawns.AllPawnsAlive.Add(pawn);
            }
            foreach (Pawn pawn in map.mapPawns.AllPawns)
            {
                Console.WriteLine($"{pawn.Name}: colony {PawnUtil.GetColonySizeOnMap(pawn)} on map, {PawnUtil.GetColonySizeOnAnyMap(pawn)} on any map; traits: "
                    + string.Join(" ", TraitUtil.PawnTraits.GetTraitDefNames(pawn).Select(t => t + "=" + TraitUtil.PawnTraits.GetTraitDegree(pawn, t))));
                foreach (ThoughtDef def in new[] { RKDefOf.RimKyn_NeedAGrimnyr, RKDefOf.RimKyn_PopulationSizeKyndred })
                    Console.WriteLine($"  {def.defName}: {def.Worker.CurrentState(pawn)}");
            }
            Pawn first = map.mapPawns.AllPawns[0];
            new HediffUtil().ApplyHediff(first);
            Console.WriteLine($"{first.Name} now has: " + string.Join(", ", first.health.hediffSet.hediffs.Select(h => $"{h.def.defName} {h.Severity}")));
        }
    }
}
