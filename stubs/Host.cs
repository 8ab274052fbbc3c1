// Stand-in for the Unity editor and the engine's player loop: the calls that only the host makes.
// It registers scenes, prefabs and resources, sets the device (platform, language, package name), the
// PlayerPrefs file and the player's hands (this frame's input, the rate popup's button), and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static SystemLanguage language = SystemLanguage.English;
        public static string packageName = "com.example.trafficracer";
        public static string prefsFile = "PlayerPrefs.txt";
        public static MNDialogResult rateButton = MNDialogResult.REMIND;

        internal static bool building;
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>Application.LoadLevel(name) builds the scene with build.</summary>
        public static void Scene(string name, Action build) { scenes[name] = build; }

        /// <summary>The objects made in build are prefabs: not in the scene, never awakened or updated.</summary>
        public static void Prefabs(Action build)
        {
            building = true;
            build();
            building = false;
        }

        public static void Resource(string path, Object asset) { Resources.assets[path] = asset; }

        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        public static void Press(string buttonName) { Input.buttons.Add(buttonName); }

        /// <summary>One frame: time, pending Starts, Update, triggers, LateUpdate; then this frame's input is gone.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = Engine.Live().OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.awoken && !behaviour.started && Engine.Running(behaviour))
                {
                    behaviour.started = true;
                    Engine.Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.started && Engine.Running(behaviour)) Engine.Send(behaviour, "Update");
            // Here triggers run after Update. In Unity, the physics step and its trigger calls run
            // before Update.
            Engine.Triggers();
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.started && Engine.Running(behaviour)) Engine.Send(behaviour, "LateUpdate");
            Input.axes.Clear();
            Input.buttons.Clear();
        }
    }
}
