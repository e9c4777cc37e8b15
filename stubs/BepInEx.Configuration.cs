// Stand-in for BepInEx 5's config file.
using System.Globalization;

namespace BepInEx.Configuration;

public record ConfigDefinition(string Section, string Key);

public record ConfigDescription(string Description, object? AcceptableValues = null);

public record AcceptableValueRange<T>(T MinValue, T MaxValue);

public record ConfigEntry<T>(T Value);

public class ConfigFile
{
    private readonly string path;
    private readonly Dictionary<ConfigDefinition, string> entries = new();
    private Dictionary<ConfigDefinition, string> OrphanedEntries { get; } = new();

    // Every key read stays an orphan until a Bind claims it.
    public ConfigFile(string path)
    {
        this.path = path;
        var section = "";
        foreach (var line in File.Exists(path) ? File.ReadAllLines(path) : [])
            if (line.StartsWith('[')) section = line.Trim().Trim('[', ']');
            else if (line.Split('=', 2) is [var key, var value]) OrphanedEntries[new(section, key.Trim())] = value.Trim();
    }

    public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) =>
        Bind(section, key, defaultValue, new ConfigDescription(description));

    public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription)
    {
        var definition = new ConfigDefinition(section, key);
        // Text that doesn't convert throws here, where BepInEx logs a warning and keeps the
        // default; and binding a key twice yields the default, where BepInEx returns the first
        // entry.
        var value = OrphanedEntries.Remove(definition, out var text) ? (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
        if (configDescription.AcceptableValues is AcceptableValueRange<T> range) value = new[] { range.MinValue, value, range.MaxValue }.Order().ElementAt(1);
        entries[definition] = Convert.ToString(value, CultureInfo.InvariantCulture)!;
        Save();
        return new(value);
    }

    public void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllLines(path, entries.Concat(OrphanedEntries).GroupBy(e => e.Key.Section)
            .SelectMany(s => s.Select(e => $"{e.Key.Key} = {e.Value}").Prepend($"[{s.Key}]")));
    }
}
