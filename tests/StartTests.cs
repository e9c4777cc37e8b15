/*
 * Runs the stub game's start on the plugin's own assembly with a prepared config file and checks
 * what it prints.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void StartLoadsTheOrbCart()
    {
        var output = Start("[General]\nCapacity = 50\nOldKey = 1\n[Visuals]\nTintColor = #B88CFF80");
        Assert.Contains("OrbCart 1.0.6 loaded. Orb C.A.R.T. registered (capacity $1,000).", output);
        // Hex B8, 8C, FF and 80 are 184, 140, 255 and 128, each over 255 to give these four
        // figures.
        Assert.Contains("Orb C.A.R.T.: $6000, RGBA(0.722, 0.549, 1.000, 0.502), checker counts EnemyValuable, type check off", output);
        Assert.Contains("Pocket C.A.R.T.: $4000, RGBA(1.000, 1.000, 1.000, 1.000), checker counts ValuableObject, type check on", output);
        Assert.DoesNotContain("OldKey", File.ReadAllText("BepInEx/config/OrbCart.cfg"));

        // Items.RegisteredItems is static, so this second start finds Orb C.A.R.T. already
        // registered and RegisterItem returns null.
        output = Start("[Visuals]\nTintColor = B88CFG");
        Assert.Contains("TintColor 'B88CFG' isn't a valid hex colour", output);
        Assert.Contains("REPOLib refused", output);
    }

    private static string Start(string config)
    {
        Directory.CreateDirectory("BepInEx/config");
        File.WriteAllText("BepInEx/config/OrbCart.cfg", config);
        var output = new StringWriter();
        Console.SetOut(output);
        Game.Main([typeof(OrbCart.Plugin).Assembly.Location]);
        return output.ToString();
    }
}
