// Stand-in for BepInEx 5: the plugin attributes and the plugin base class with its log and config.
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx;

public class BepInPlugin : Attribute
{
    public BepInPlugin(string GUID, string Name, string Version) => (this.GUID, this.Name) = (GUID, Name);
    public string GUID { get; }
    public string Name { get; }
}

public class BepInDependency : Attribute { public BepInDependency(string DependencyGUID) { } }

public abstract class BaseUnityPlugin : MonoBehaviour
{
    private BepInPlugin Info => GetType().GetCustomAttribute<BepInPlugin>()!;
    protected ManualLogSource Logger => field ??= new(Info.Name);
    public ConfigFile Config => field ??= new($"BepInEx/config/{Info.GUID}.cfg");
}
