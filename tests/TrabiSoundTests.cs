/*
 * Tests run the mod against the cars that Program.Car builds, then read back each engine's clip
 * names and enginescript values. The constructor rebuilds the item database and restores
 * AssetsFolder, so each test starts from fresh cars and the shipped bundle. Some tests point
 * AssetsFolder at a new temp folder, either empty or holding a zip made on the spot, to control
 * what LoadAsset can find.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using TLDLoader;
using UnityEngine;
using Xunit;


public class TrabiSoundTests
{
    /// <summary>
    /// Captured once, before any test changes AssetsFolder, so that the constructor can put it
    /// back.
    /// </summary>
    private static readonly string ShippedAssets = LoadAssets.AssetsFolder;

    public TrabiSoundTests()
    {
        LoadAssets.AssetsFolder = ShippedAssets;
        itemdatabase.d = new GameObject("itemdatabase").AddComponent<itemdatabase>();
        // Only this engine gets a third "horn" source, which shows whether clips past the first
        // two are left alone.
        itemdatabase.d.gcar03engine = Program.Car("gcar03engine", "", "car03alap", "car03sound", "horn");
        itemdatabase.d.gcar03full = Program.Car("gcar03full", "Slots/EngineSlot/Engine", "car03alap", "car03sound");
        itemdatabase.d.gcar03kfull = Program.Car("gcar03kfull", "Slots/EngineSlot/Car03Engine", "car03alap", "car03sound");
    }

    /// <summary>
    /// The order is the car's own sources first, then each child's depth-first, as
    /// GameObject.GetComponentsInChildren gathers them.
    /// </summary>
    private static string[] Clips(GameObject car)
    {
        return car.GetComponentsInChildren<AudioSource>().Select(s => s.clip.name).ToArray();
    }

    [Fact]
    public void LoadTakesBothClipsFromTheShippedBundleOnce()
    {
        Mod mod = new TrabiSound.TrabiSound();
        mod.OnLoad();
        // With both clips set, a second OnLoad must not reach for the bundle again.
        LoadAssets.AssetsFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        mod.OnLoad();
        mod.Update();

        Assert.Equal(new[] { "car10Idle2", "runengine", "horn" }, Clips(itemdatabase.d.gcar03engine));
    }

    [Fact]
    public void SwapChangesTheStockClipsAndPitchOfAllThreeEngines()
    {
        Mod mod = new TrabiSound.TrabiSound();
        mod.OnLoad();
        mod.Update();

        foreach (GameObject car in new[] { itemdatabase.d.gcar03engine, itemdatabase.d.gcar03full, itemdatabase.d.gcar03kfull })
        {
            Assert.Equal(new[] { "car10Idle2", "runengine" }, Clips(car).Take(2));
            enginescript script = car.GetComponentsInChildren<enginescript>().Single();
            Assert.Equal(new[] { 1.1f, 0.2f, 30000f }, new[] { script.maxMotorPitch, script.minMotorPitch, script.SMaxAlapRpm });
        }
        Assert.Equal("horn", Clips(itemdatabase.d.gcar03engine)[2]);
    }

    [Fact]
    public void RunSwapWaitsForTheRunClip()
    {
        LoadAssets.AssetsFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(Path.Combine(LoadAssets.AssetsFolder, "TrabiSound"));
        // The bundle holds only the idle clip, so LoadAsset returns null for every other name.
        using (ZipArchive zip = ZipFile.Open(Path.Combine(LoadAssets.AssetsFolder, "TrabiSound", "trabisound.unity3d"), ZipArchiveMode.Create))
        {
            zip.CreateEntry("car10Idle2.wav");
        }
        Mod mod = new TrabiSound.TrabiSound();
        mod.OnLoad();
        mod.Update();
        mod.Update();

        // After two updates the second source still has its stock clip, because no run clip was
        // found.
        Assert.Equal(new[] { "car10Idle2", "car03sound", "horn" }, Clips(itemdatabase.d.gcar03engine));
    }

    [Fact]
    public void ThirdEngineIsSwappedWhenTheSecondHasNoSources()
    {
        // No clip names are given, so this engine has an enginescript but no AudioSource.
        itemdatabase.d.gcar03full = Program.Car("gcar03full", "Slots/EngineSlot/Engine");
        Mod mod = new TrabiSound.TrabiSound();
        mod.OnLoad();
        mod.Update();

        Assert.Equal(new[] { "car10Idle2", "runengine" }, Clips(itemdatabase.d.gcar03kfull));
    }
}
