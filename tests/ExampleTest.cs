/*
 * Writes a config that sets BellSoundMinRadius to 5, runs the example's entry point in-process
 * with console output captured, and compares that output with the expected lines. It then checks
 * that no prefix patch is left on Game.Start, since the example ends by destroying the plug-in's
 * object.
 */
using System.Reflection;
using HarmonyLib;
using Xunit;

public class ExampleTest
{
    [Fact]
    public void ExampleShowsEveryJobAndUnpatches()
    {
        Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "BepInEx", "config"));
        // The file name must be the plug-in's GUID plus .cfg, the path that BaseUnityPlugin's
        // constructor reads.
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "BepInEx", "config", "org.bepinex.plugins.bid.bell.cfg"), "[Client config]\nBellSoundMinRadius = 5\n");
        StringWriter output = new StringWriter();
        Console.SetOut(output);

        Assembly.Load("Example").EntryPoint.Invoke(null, [Array.Empty<string>()]);

        Assert.Equal("""
            Initial Config sync event received
            Config sync event received
            Piece bell: Hammer table, at forge, for 2 Wood (recovered), 15 Bronze (recovered)
            Hover text: Bell
            [<color=yellow><b>$KEY_Use</b></color>] Ring
            Used at once: False
            bell: animator trigger ring
            bell: sound plays, heard fully within 5, fading out to 100
            Used after six seconds: True
            Used again at once: False

            """, output.ToString().ReplaceLineEndings("\n"));
        Assert.Empty(Harmony.GetPatchInfo(typeof(Game).GetMethod("Start"))?.Prefixes ?? []);
    }
}
