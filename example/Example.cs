// The example game: a game script that reports its events through the Ixdalor SDK, and the engine's part,
// played by the Unity stand-in: it loads the game's script assemblies (the F.O.X plugin among them), adds
// the script to a GameObject and runs frames until the requests are done.
// Run it from the repository root, where the app config file is: dotnet run --project example
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Ixdalor.Ad;
using UnityEngine;

public class ExampleGame : MonoBehaviour
{
    void Awake()
    {
        var helper = new AdEventReporterHelper("user-0001");
        helper.SetPayload(new Dictionary<string, string> { { "level", "3" }, { "character", "knight" } });
        helper.SendLaunchEvent();
        helper.SendLaunchEventWithFOX();
        helper.SendResumeEvent();
        helper.SendCustomEvent("tutorial_complete");
        helper.SendAnalyticsEvent("stage_clear");
        helper.TryToResendQueuedEvents();
    }
}

public static class Program
{
    public static void Main()
    {
        Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "FoxPlugin.dll"));
        new GameObject().AddComponent<ExampleGame>();
        Engine.RunFrames(60);
    }
}
