/*
 * A plain stand-in for the game's RimWorld namespace: the members the mod calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Verse;

namespace RimWorld;

public class DefOf : Attribute { }
public class WorldPawns { public List<Pawn> AllPawnsAlive = new(); }
public class TraitDef : Def { }
public class Trait { public TraitDef def; public int Degree; }

public class TraitSet
{
    public List<Trait> allTraits = new();
    public Trait GetTrait(TraitDef def) => allTraits.Find(t => t.def == def);
    public bool HasTrait(TraitDef def) => GetTrait(def) != null;
}

public class Pawn_StoryTracker { public TraitSet traits = new(); }

public class ThoughtDef : Def
{
    public Type workerClass;
    public List<TraitDef> nullifyingTraits = new();
    public ThoughtWorker Worker;
}

public abstract class ThoughtWorker
{
    public ThoughtDef def;
    public ThoughtState CurrentState(Pawn p) => CurrentStateInternal(p);
    protected abstract ThoughtState CurrentStateInternal(Pawn p);
}

public readonly record struct ThoughtState(bool Active, int StageIndex)
{
    public static ThoughtState Inactive => default;
    public static ThoughtState ActiveAtStage(int stageIndex) => new(true, stageIndex);
    public override string ToString() => Active ? "stage " + StageIndex : "inactive";
}

public static class ThoughtUtility
{
    /// <summary>
    /// Only the def's nullifying traits are checked here, while the game's ThoughtNullified also
    /// weighs other causes such as nullifying hediffs.
    /// </summary>
    public static bool ThoughtNullified(Pawn pawn, ThoughtDef def) => def.nullifyingTraits.Any(pawn.story.traits.HasTrait);
}
