// Stand-in for BepInEx, the plug-in loader: only the members that the mod calls.
using System;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version)
        {
        }
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected ManualLogSource Logger = new ManualLogSource();
    }

    public class ManualLogSource
    {
        /// <summary>
        /// Writes straight to standard output, unlike BepInEx, which passes it to its log
        /// listeners.
        /// </summary>
        public void LogInfo(object data)
        {
            Console.WriteLine(data);
        }
    }
}
