// Stand-in for Unity: what the plugin and the game's start call.
using System.Globalization;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public static T Instantiate<T>(T original) where T : Object => (T)original.Copy();
    internal virtual Object Copy() => (Object)MemberwiseClone();
}

public class ScriptableObject : Object { }

public class Component : Object
{
    public GameObject gameObject = null!;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class GameObject : Object
{
    private readonly List<Component> components = new();

    /// <summary>
    /// Only Awake runs here; Unity would also call Start before the component's first frame.
    /// </summary>
    public Component AddComponent(Type type) => Run(Attach((Component)Activator.CreateInstance(type)!), "Awake");
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault()!;

    // Start runs once all copied components are attached.
    internal override Object Copy()
    {
        var copy = new GameObject();
        components.ForEach(c => copy.Attach((Component)c.Copy()));
        // Copies skip Awake and run Start at once; Unity runs Awake inside Instantiate and defers
        // Start.
        copy.components.ForEach(c => Run(c, "Start"));
        return copy;
    }

    private Component Attach(Component component) { component.gameObject = this; components.Add(component); return component; }

    private static Component Run(Component component, string message)
    {
        component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        return component;
    }
}

public class Renderer : Component
{
    private Material? own;
    public Material sharedMaterial = new();
    public Material material => own ??= sharedMaterial = Instantiate(sharedMaterial);
}

public class Material : Object { public Color color = Color.white; }

public record struct Color(float r, float g, float b, float a)
{
    public static Color white => new(1, 1, 1, 1);
    public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
}

public static class ColorUtility
{
    /// <summary>
    /// Unlike Unity's, this rejects #RGB, #RGBA and colour names such as red.
    /// </summary>
    public static bool TryParseHtmlString(string html, out Color color)
    {
        color = default;
        // Six digits get an opaque alpha.
        if (html.Length is not (7 or 9) || html[0] != '#' || !uint.TryParse((html + "FF")[1..9], NumberStyles.AllowHexSpecifier, null, out var v)) return false;
        color = new((v >> 24) / 255f, (v >> 16 & 255) / 255f, (v >> 8 & 255) / 255f, (v & 255) / 255f);
        return true;
    }
}

public static class Resources
{
    public static readonly Dictionary<string, Object> Assets = new();
    public static T Load<T>(string path) where T : Object => (Assets.GetValueOrDefault(path) as T)!;
}
