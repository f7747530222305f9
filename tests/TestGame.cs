using System;
using System.IO;
using UnityEngine;
using Xunit;

// Starts the game through the example's scenes and input, with its own saves and a captured log.
public abstract class TestGame : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    protected readonly string saves = Path.Combine(Path.GetTempPath(), "mixtests-" + Guid.NewGuid().ToString("N"));

    protected TestGame()
    {
        UnibillStore.Held.Clear();
        UnibillStore.NextAnswer = PurchaseAnswer.Fail;
        UnibillStore.HoldReady = false;
        FacebookShare.SignInForTest(false);
        Host.Log = log;
        Play.Setup(saves);
    }

    public void Dispose()
    {
        Host.Reset();
        Host.Log = Console.Out;
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
    }

    // Runs player commands; a command that answers with an error fails the test.
    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            string output = Play.Execute(command);
            Assert.False(output.StartsWith("error"), command + ": " + output);
        }
    }

    protected static Machine Machine { get { return UnityEngine.Object.FindObjectOfType<Machine>(); } }

    // True when some active audio source plays the clip of that name (music; for one-shots see lastOneShot).
    protected static bool Plays(string clip)
    {
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            if (source.isPlaying && source.clip != null && source.clip.name == clip)
                return true;
        return false;
    }

    // How many logged lines are exactly this one.
    protected int Logged(string line)
    {
        return Array.FindAll(log.ToString().Split('\n'), l => l.TrimEnd('\r') == line).Length;
    }

    // From the brand screen through the lobby's play button to the machine waiting for a first choice.
    protected void ToMachine()
    {
        Do("wait 6", "tap PlayButton", "wait 7");
        Assert.Equal(Machine.MachineStates.FIRST_CHOOSING, Machine.currMachineStates);
    }
}
