/*
 * Stand-in for the game's mod loader, which can't be had here: the Mod base class that a mod
 * overrides, and the loading of a mod's asset bundles from the assets folder.
 */
using System;
using System.IO;
using UnityEngine;


namespace TLDLoader
{
    public abstract class Mod
    {
        public abstract string ID { get; }
        public abstract string Name { get; }
        public abstract string Author { get; }
        public abstract string Version { get; }

        public virtual bool UseAssetsFolder
        {
            get
            {
                return false;
            }
        }

        public virtual void OnLoad()
        {
        }

        public virtual void OnGUI()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void dbLoad()
        {
        }
    }

    public static class LoadAssets
    {
        /// <summary>
        /// The folder that holds one folder of assets for each mod, named after its ID.
        /// </summary>
        public static string AssetsFolder = Path.Combine(AppContext.BaseDirectory, "Mods", "Assets");

        public static AssetBundle LoadBundle(Mod mod, string file)
        {
            if (!mod.UseAssetsFolder)
            {
                Console.WriteLine(mod.ID + ": UseAssetsFolder is false, so no bundle is loaded");
                return null;
            }
            return AssetBundle.LoadFromFile(Path.Combine(AssetsFolder, mod.ID, file));
        }
    }
}
