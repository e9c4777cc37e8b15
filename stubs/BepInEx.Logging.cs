// Stand-in for BepInEx 5's log: a console line with level and source.
namespace BepInEx.Logging;

public class ManualLogSource(string sourceName)
{
    public void LogInfo(object data) => Log("Info", data);
    public void LogWarning(object data) => Log("Warning", data);
    public void LogError(object data) => Log("Error", data);
    private void Log(string level, object data) => Console.WriteLine($"[{level,-7}:{sourceName,10}] {data}");
}
