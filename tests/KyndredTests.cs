/*
 * Tests each job through the mod's own classes, with its Defs loaded as the game loads them.
 */
using System;
using System.IO;
using RimWorld;
using Verse;
using Xunit;
using static RimKyn.Kyndred.PawnUtil;
using static RimKyn.Kyndred.TraitUtil.PawnTraits;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RimKyn.Kyndred.Tests;

/// <summary>
/// Tests the mod's colony counts, trait lookups, console entry point, two thought workers and
/// hediff application against the stub game. xUnit builds a new instance for each test, so the
/// constructor runs before every test: it empties the static world pawn list and reloads the mod's
/// Defs. Reloading overwrites each def by name and refills the RKDefOf fields, so changes a test
/// makes to a ThoughtDef do not reach later tests. Each test also gets its own home map. Parallel
/// runs are turned off because the tests share static state: Find.WorldPawns, DefDatabase and
/// Console.Out.
/// </summary>
public class KyndredTests
{
    readonly Map home = new() { IsPlayerHome = true };

    public KyndredTests()
    {
        Find.WorldPawns.AllPawnsAlive.Clear();
        ModLoader.LoadMod(AppContext.BaseDirectory, typeof(PawnUtil).Assembly);
    }

    /// <summary>
    /// Puts the pawn on the given map, or among the world pawns when the map is null. A hediff name
    /// must match a loaded Def, or GetNamed throws.
    /// </summary>
    static Pawn Colonist(Map map, string hediff = null)
    {
        Pawn pawn = new() { IsColonist = true, Map = map };
        if (hediff != null)
            pawn.health.AddHediff(HediffMaker.MakeHediff(DefDatabase<HediffDef>.GetNamed(hediff), pawn), null, null, null);
        (map?.mapPawns.AllPawns ?? Find.WorldPawns.AllPawnsAlive).Add(pawn);
        return pawn;
    }

    /// <summary>
    /// Gives either "stage N" or "inactive", using ThoughtState.ToString.
    /// </summary>
    static string State(ThoughtDef def, Pawn pawn) => def.Worker.CurrentState(pawn).ToString();

    [Fact]
    public void ColonySize()
    {
        // The home map holds pawn plus one more colonist, so the expected count is 2. The away map
        // is not a player home, so away is expected to count 0 on a map but 1 on any map. The
        // world pawn added below is not a colonist and is expected not to count.
        Pawn pawn = Colonist(home), away = Colonist(new Map()), lost = Colonist(null);
        Colonist(home);
        Find.WorldPawns.AllPawnsAlive.Add(new Pawn());
        Assert.Equal(new[] { 2, 0, 0, 0, 1, 0 }, new[] { GetColonySizeOnMap(pawn), GetColonySizeOnMap(away), GetColonySizeOnMap(lost),
            GetColonySizeOnMap(null), GetColonySizeOnAnyMap(away), GetColonySizeOnAnyMap(lost) });
    }

    [Fact]
    public void TraitQueries()
    {
        TraitDef tough = new() { defName = "Tough" };
        DefDatabase<TraitDef>.Add(tough);
        Pawn pawn = new();
        pawn.story.traits.allTraits.Add(new Trait { def = tough, Degree = 2 });
        Assert.Equal(new[] { "Tough" }, GetTraitDefNames(pawn));
        Assert.True(HasTrait(pawn, "Tough"));
        Assert.Same(tough, GetTrait(pawn, "Tough").def);
        Assert.Equal(2, GetTraitDegree(pawn, "Tough"));
        Assert.False(HasTrait(pawn, "Unknown"));
        Assert.Null(GetTrait(pawn, "Unknown"));
        Assert.Equal(0, GetTraitDegree(pawn, "Unknown"));
        // A pawn whose story is null is expected to give an empty list rather than throw.
        Assert.Empty(GetTraitDefNames(new Pawn { story = null }));
    }

    [Fact]
    public void StartPrintsEachColonist()
    {
        TextWriter console = Console.Out;
        StringWriter output = new();
        Console.SetOut(output);
        // Each argument is a name, a colon, then a comma-separated list. Here that list mixes a
        // hediff name with a trait and its degree. "Cy:" gives a second colonist with nothing, so
        // the expected colony size is 2.
        typeof(PawnUtil).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "Ada:RimKyn_Traits_Base,Tough=2", "Cy:" } });
        // Restores the real console, so the buffer holds only what the entry point wrote.
        Console.SetOut(console);
        Assert.StartsWith("Ada: colony 2 on map, 2 on any map; traits: Tough=2\n  RimKyn_NeedAGrimnyr: stage 1\n", output.ToString());
        Assert.EndsWith("  RimKyn_PopulationSizeKyndred: inactive\nAda now has: RimKyn_Traits_Base 0, Slowed 1\n", output.ToString());
    }

    [Fact]
    public void NeedAGrimnyr()
    {
        Pawn kyndred = Colonist(home, "RimKyn_Traits_Base");
        // Only the kyndred on the home map is expected at stage 1. A plain colonist is expected to
        // be inactive.
        Assert.Equal("stage 1", State(RKDefOf.RimKyn_NeedAGrimnyr, kyndred));
        Assert.Equal("inactive", State(RKDefOf.RimKyn_NeedAGrimnyr, Colonist(home)));
        Colonist(home, "RimKyn_Traits_Grimnyr");
        // A Grimnyr on the same map is expected to make the need inactive.
        Assert.Equal("inactive", State(RKDefOf.RimKyn_NeedAGrimnyr, kyndred));
        Colonist(null, "RimKyn_Traits_Grimnyr");
        Assert.Equal("inactive", State(RKDefOf.RimKyn_NeedAGrimnyr, Colonist(null, "RimKyn_Traits_Base")));
    }

    [Fact]
    public void PopulationSizeStages()
    {
        Pawn kyndred = Colonist(home, "RimKyn_Traits_Base");
        // The sizes must rise, since the loop only adds colonists to the same map. The count
        // includes the kyndred itself. The expected stages are 0 for 1 pawn, inactive for 2 to 4,
        // stage 1 for 5 to 9, stage 2 for 10 to 19 and stage 3 from 20.
        foreach ((int size, string state) in new[] { (1, "stage 0"), (2, "inactive"), (4, "inactive"), (5, "stage 1"), (9, "stage 1"),
            (10, "stage 2"), (19, "stage 2"), (20, "stage 3") })
        {
            while (home.mapPawns.AllPawns.Count < size)
                Colonist(home);
            Assert.Equal(state, State(RKDefOf.RimKyn_PopulationSizeKyndred, kyndred));
        }
    }

    [Fact]
    public void NullifiedThoughtsAreInactive()
    {
        // The pawn holds this trait first, so adding it to a def's nullifying list is enough to
        // silence that thought.
        TraitDef nullifier = new();
        Pawn kyndred = Colonist(home, "RimKyn_Traits_Base");
        kyndred.story.traits.allTraits.Add(new Trait { def = nullifier });
        foreach (ThoughtDef def in new[] { RKDefOf.RimKyn_NeedAGrimnyr, RKDefOf.RimKyn_PopulationSizeKyndred })
        {
            def.nullifyingTraits.Add(nullifier);
            Assert.Equal("inactive", State(def, kyndred));
        }
    }

    [Fact]
    public void ApplyHediffAddsSlowedAtSeverityOne()
    {
        Pawn pawn = new();
        // The stub's MakeHediff leaves Severity at 0, so the expected severity of 1 has to come
        // from ApplyHediff itself.
        new HediffUtil().ApplyHediff(pawn);
        Assert.Equal(1f, pawn.health.hediffSet.GetFirstHediffOfDef(DefDatabase<HediffDef>.GetNamed("Slowed")).Severity);
    }
}
