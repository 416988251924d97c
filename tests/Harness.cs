/*
 * Gives each xUnit test a fresh game with its own save file and captured output, and resets the
 * engine's static state afterwards. Tests run one at a time because that state is shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game from a fresh engine, with a save file and an output of its own.</summary>
public abstract class Harness : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "pet-test-" + Guid.NewGuid() + ".prefs");
    readonly StringWriter output = new StringWriter();

    protected Harness()
    {
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        // A fixed seed makes every random pick repeat on each run, so outputs can be compared.
        UnityEngine.Random.source = new System.Random(7);
        Engine.output = output;
        // These static texts would otherwise carry one test's values into the next.
        MiniGameLanguageManager.DAY = MiniGameLanguageManager.DAYS = MiniGameLanguageManager.Best_Record = MiniGameLanguageManager.FOOD = null;
    }

    public void Dispose()
    {
        Engine.Reset();
        Engine.output = Console.Out;
        File.Delete(prefs);
    }

    protected string Output => output.ToString();
    protected void Forget() => output.GetStringBuilder().Clear();
    protected static Pet pet => GameData.instance.pet;

    protected void Run(params string[] lines)
    {
        foreach (var line in lines) Program.Run(line);
    }

    protected void Start() => Scenes.Start(prefs);

    /// <summary>The first start: the pet is invoked and hatched; then a later start, when asked.</summary>
    protected void Hatch(int coins = 0)
    {
        Start();
        Run("call PetManager.Invoke", "wait 5");
        // Coins are set only after hatching, replacing whatever the game held.
        GameData.instance.coins = coins;
    }

    protected void Restart()
    {
        Application.Quit();
        Start();
    }

    /// <summary>
    /// Active objects sort first, since false orders before true; throws when no object has T.
    /// </summary>
    protected static T Find<T>() where T : Component =>
        Engine.objects.OrderBy(g => !g.activeInHierarchy).Select(g => g.GetComponent<T>()).First(c => c != null);

    protected static GameObject Object(string name) => Engine.objects.First(g => g.name == name);
}
