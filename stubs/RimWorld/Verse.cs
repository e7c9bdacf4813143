/*
 * A plain stand-in for the game's Verse namespace: the members the mod calls, and loading a mod.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using RimWorld;

namespace Verse;

public class Def { public string defName; }

public static class DefDatabase<T> where T : Def
{
    static readonly Dictionary<string, T> defs = new();
    public static void Add(T def) => defs[def.defName] = def;
    public static T GetNamedSilentFail(string defName) => defs.GetValueOrDefault(defName);
    /// <summary>
    /// Throws KeyNotFoundException on an unknown name, whereas the game's GetNamed logs an error
    /// and returns null.
    /// </summary>
    public static T GetNamed(string defName) => GetNamedSilentFail(defName) ?? throw new KeyNotFoundException(defName);
}

public static class ModLoader
{
    // Adds the defs of folder/Defs/*.xml to DefDatabase, then fills the mod's [DefOf] fields by name.
    public static void LoadMod(string folder, Assembly mod)
    {
        foreach (string file in Directory.GetFiles(Path.Combine(folder, "Defs"), "*.xml"))
            foreach (XElement element in XDocument.Load(file).Root.Elements())
            {
                Type type = typeof(Def).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName);
                Def def = (Def)Activator.CreateInstance(type);
                foreach (XElement child in element.Elements())
                {
                    FieldInfo field = type.GetField(child.Name.LocalName);
                    field?.SetValue(def, field.FieldType == typeof(Type) ? mod.GetType(child.Value, true) : child.Value);
                }
                if (def is ThoughtDef thought)
                {
                    thought.Worker = (ThoughtWorker)Activator.CreateInstance(thought.workerClass);
                    thought.Worker.def = thought;
                }
                Database(type, "Add", def);
            }
        foreach (Type defOf in mod.GetTypes().Where(t => t.IsDefined(typeof(DefOf))))
            foreach (FieldInfo field in defOf.GetFields())
                field.SetValue(null, Database(field.FieldType, "GetNamedSilentFail", field.Name));
    }

    static object Database(Type type, string method, object arg) =>
        typeof(DefDatabase<>).MakeGenericType(type).GetMethod(method).Invoke(null, new[] { arg });
}

public class Pawn
{
    public string Name;
    public bool IsColonist;
    public Map Map;
    public Pawn_HealthTracker health = new();
    public Pawn_StoryTracker story = new();
}

public class Map { public bool IsPlayerHome; public MapPawns mapPawns = new(); }

public class MapPawns
{
    public List<Pawn> AllPawns = new();
    public List<Pawn> FreeColonists => AllPawns.FindAll(p => p.IsColonist);
}

public static class Find { public static WorldPawns WorldPawns = new(); }
public class HediffDef : Def { }
public class Hediff { public HediffDef def; public float Severity; }

/// <summary>
/// Ignores pawn and leaves Severity at 0, whereas the game's HediffMaker sets the pawn and the
/// def's initial severity.
/// </summary>
public static class HediffMaker { public static Hediff MakeHediff(HediffDef def, Pawn pawn) => new() { def = def }; }

public class Pawn_HealthTracker
{
    public HediffSet hediffSet = new();
    public void AddHediff(Hediff hediff, object part, object dinfo, object result) => hediffSet.hediffs.Add(hediff);
}

public class HediffSet
{
    public List<Hediff> hediffs = new();
    public Hediff GetFirstHediffOfDef(HediffDef def) => hediffs.Find(h => h.def == def);
}
