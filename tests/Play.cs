using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as README's start does, from empty preferences, and reads what it
/// prints. A shown ad's line also tells the time scale and volume at that moment.
/// </summary>
public abstract class Play
{
    readonly StringWriter output = new Printed();

    protected Play()
    {
        System.Console.SetOut(output);
        Program.Start(null);
    }

    class Printed : StringWriter
    {
        public override void WriteLine(string value) =>
            base.WriteLine(value + (value.Contains("ad shown") ? $" [time {Time.timeScale}, volume {AudioListener.volume}]" : ""));
    }

    protected string Said => output.ToString();

    protected static void Wait(float seconds) => Program.Wait(seconds);

    protected static void Click(string name) => Assert.True(Program.Click(name), name);

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
