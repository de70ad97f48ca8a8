/*
 * Does the host's part: builds the three engines as the game holds them, creates the mod as the
 * loader does, calls OnLoad and then Update for a few frames, and prints what each engine holds.
 */
using System;
using System.Linq;
using TLDLoader;
using UnityEngine;


public static class Program
{
    /// <summary>
    /// Builds a car whose engine sits at path under it (the car itself when path is empty), with
    /// an enginescript and one AudioSource for each clip name.
    /// </summary>
    public static GameObject Car(string name, string path, params string[] clips)
    {
        GameObject car = new GameObject(name);
        GameObject engine = car;
        foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            GameObject child = new GameObject(part);
            child.transform.SetParent(engine.transform);
            engine = child;
        }
        engine.AddComponent<enginescript>();
        foreach (string clip in clips)
        {
            engine.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
        }
        return car;
    }

    public static void Main()
    {
        itemdatabase.d = new GameObject("itemdatabase").AddComponent<itemdatabase>();
        itemdatabase.d.gcar03engine = Car("gcar03engine", "", "car03alap", "car03sound");
        itemdatabase.d.gcar03full = Car("gcar03full", "Slots/EngineSlot/Engine", "car03alap", "car03sound");
        itemdatabase.d.gcar03kfull = Car("gcar03kfull", "Slots/EngineSlot/Car03Engine", "car03alap", "car03sound");

        Mod mod = new TrabiSound.TrabiSound();
        Console.WriteLine("{0} \"{1}\" by {2}, version {3}", mod.ID, mod.Name, mod.Author, mod.Version);
        mod.OnLoad();
        for (int frame = 0; frame < 3; frame++)
        {
            mod.Update();
        }

        foreach (GameObject car in new[] { itemdatabase.d.gcar03engine, itemdatabase.d.gcar03full, itemdatabase.d.gcar03kfull })
        {
            AudioSource[] sources = car.GetComponentsInChildren<AudioSource>();
            enginescript script = sources[0].gameObject.GetComponent<enginescript>();
            Console.WriteLine("{0}: clips {1}; maxMotorPitch {2}, minMotorPitch {3}, SMaxAlapRpm {4}", car.name,
                string.Join(", ", sources.Select(s => s.clip.name)),
                script.maxMotorPitch, script.minMotorPitch, script.SMaxAlapRpm);
        }
    }
}
