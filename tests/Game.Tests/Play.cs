using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using GameServer;
using UIFrameWork;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>The player's part that the start, menu and battle tests share, and the one server stand-in they play against.</summary>
static class Play
{
    /// <summary>The server stand-in in this process; the ladder answers on port 80, where the client asks for it.</summary>
    public static readonly Lazy<Server> server = new Lazy<Server>(() => Server.Start(0, 0, 80));

    /// <summary>Frames of 1/30 s until the condition holds (the server answers on its own threads).</summary>
    public static void Until(Func<bool> done, string what = "")
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.Elapsed.TotalSeconds < 30, "timed out: " + what + " / " + string.Join(" | ", Host.Errors.Take(3)));
            Host.Step(1 / 30f);
            Thread.Yield();
        }
    }

    /// <summary>Frames of 1/30 s for that much game time.</summary>
    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += 1 / 30f)
        {
            Host.Step(1 / 30f);
        }
    }

    public static T Window<T>(WindowID id) where T : UIBaseWindow
    {
        return UICenterMasterManager.Instance.GetGameWindowScript<T>(id);
    }

    public static GameObject Part(Component window, string name)
    {
        return GameUtility.FindDeepChild(window.gameObject, name).gameObject;
    }
}
