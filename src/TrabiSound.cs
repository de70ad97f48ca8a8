/*
 * Loads two audio clips from an asset bundle, then on each Update call walks the audio sources
 * under three engine objects reached through itemdatabase.d. It replaces the clips named car03alap
 * and car03sound with the loaded ones. Each swap is gated on the clip that it writes being
 * non-null, so OnLoad must fill that clip first. Each swap also writes fixed pitch
 * bounds and SMaxAlapRpm into the enginescript on the same game object.
 */
using System;
using UnityEngine;
using TLDLoader;


namespace TrabiSound
{
    public class TrabiSound : Mod
    {
        /// <summary>
        /// Filled by OnLoad. It stays null if the bundle holds no AudioClip under that name, and
        /// then Update skips the swaps to it.
        /// </summary>
        private AudioClip IdleSound = null;
        private AssetBundle yourbundle;
        /// <summary>
        /// Loaded from runengine.wav and written to sources whose clip is named car03sound.
        /// </summary>
        private AudioClip RunSound = null;
        public override string ID
        {
            get
            {
                return "TrabiSound";
            }
        }

        public override string Name
        {
            get
            {
                return "Better Trabant Sound";
            }
        }

        public override string Author
        {
            get
            {
                return "RenreFen";
            }
        }

        public override string Version
        {
            get
            {
                return "1.1";
            }
        }

        /// <summary>
        /// OnLoad loads its bundle through LoadAssets with this mod instance, so it relies on the
        /// assets folder being enabled here.
        /// </summary>
        public override bool UseAssetsFolder
        {
            get
            {
                return true;
            }
        }


        public override void OnLoad()
        {
            // Loading runs only when the bundle or the idle clip is still missing, so a repeat
            // call with both set does nothing.
            if (yourbundle == null || IdleSound == null)
            {
                yourbundle = LoadAssets.LoadBundle(this, "trabisound.unity3d");
                // The as cast yields null instead of throwing when the asset is not an AudioClip.
                this.IdleSound = yourbundle.LoadAsset("car10Idle2.wav") as AudioClip;
                this.RunSound = yourbundle.LoadAsset("runengine.wav") as AudioClip;

            }

     
        }

        public override void OnGUI()
        {

        }

        public override void Update()
        {
            // First pass covers the standalone engine object. GetComponentsInChildren returns the
            // AudioSources on it and its active descendants.
            foreach (var s in itemdatabase.d.gcar03engine.GetComponentsInChildren<AudioSource>())
            {
                if (s != null)
                {
                    // Matching is by clip name, so only sources still carrying the original idle
                    // clip are changed.
                    if (s.clip.name == "car03alap")
                    {
                        if (this.IdleSound != null)
                        {
                            s.clip = this.IdleSound;

                            // Every branch writes the same three values: pitch bounded between 0.2
                            // and 1.1, and SMaxAlapRpm set to 30000.
                            s.gameObject.GetComponent<enginescript>().maxMotorPitch = 1.1f;
                            s.gameObject.GetComponent<enginescript>().minMotorPitch = 0.2f;
                            s.gameObject.GetComponent<enginescript>().SMaxAlapRpm = 30000f;
                        }
                    }
                    if (s.clip.name == "car03sound")
                    {
                        if (this.RunSound != null)
                        {
                            s.clip = this.RunSound;

                            s.gameObject.GetComponent<enginescript>().maxMotorPitch = 1.1f;
                            s.gameObject.GetComponent<enginescript>().minMotorPitch = 0.2f;
                            s.gameObject.GetComponent<enginescript>().SMaxAlapRpm = 30000f;
                        }
                    }
                }

            }

            // Second pass covers the engine inside gcar03full, located by its path under
            // Slots/EngineSlot.
            foreach (var s in itemdatabase.d.gcar03full.transform.Find("Slots/EngineSlot/Engine").GetComponentsInChildren<AudioSource>())
            {
                if (s != null)
                {
                    if (s.clip.name == "car03alap")
                    {
                        if (this.IdleSound != null)
                        {
                            s.clip = this.IdleSound;

                            s.gameObject.GetComponent<enginescript>().maxMotorPitch = 1.1f;
                            s.gameObject.GetComponent<enginescript>().minMotorPitch = 0.2f;
                            s.gameObject.GetComponent<enginescript>().SMaxAlapRpm = 30000f;
                        }
                    }
                    if (s.clip.name == "car03sound")
                    {
                        if (this.RunSound != null)
                        {
                            s.clip = this.RunSound;

                            s.gameObject.GetComponent<enginescript>().maxMotorPitch = 1.1f;
                            s.gameObject.GetComponent<enginescript>().minMotorPitch = 0.2f;
                            s.gameObject.GetComponent<enginescript>().SMaxAlapRpm = 30000f;
                        }
                    }
                }
            }




            // Third pass applies the same swaps to the engine in gcar03kfull.
            foreach (var e in itemdatabase.d.gcar03kfull.transform.Find("Slots/EngineSlot/Car03Engine").GetComponentsInChildren<AudioSource>())
            {
                if (e != null)
                {
                    if (e.clip.name == "car03alap")
                    {
                        if (this.IdleSound != null)
                        {
                            e.clip = this.IdleSound;

                            e.gameObject.GetComponent<enginescript>().maxMotorPitch = 1.1f;
                            e.gameObject.GetComponent<enginescript>().minMotorPitch = 0.2f;
                            e.gameObject.GetComponent<enginescript>().SMaxAlapRpm = 30000f;
                        }
                    }
                    if (e.clip.name == "car03sound")
                    {
                        if (this.RunSound != null)
                        {
                            e.clip = this.RunSound;

                            e.gameObject.GetComponent<enginescript>().maxMotorPitch = 1.1f;
                            e.gameObject.GetComponent<enginescript>().minMotorPitch = 0.2f;
                            e.gameObject.GetComponent<enginescript>().SMaxAlapRpm = 30000f;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Left empty; all the work happens in OnLoad and Update.
        /// </summary>
        public override void dbLoad()
        {

        }
    }
}
