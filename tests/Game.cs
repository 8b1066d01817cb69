using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh launch of the app on the console host, driven by typed commands as a player would.
public class Game
{
    readonly Host host;
    readonly StringWriter log = new StringWriter();

    public Game()
    {
        Console.SetError(log);
        host = new Host();
    }

    public string Log { get { return log.ToString(); } }

    public string Do(params string[] commands)
    {
        return string.Concat(commands.Select(host.Run));
    }

    public string Prefs()
    {
        return Do("prefs");
    }

    // From the splash to the chosen level of the chosen mode, through the menus.
    public void Play(int mode, int level)
    {
        Do("click Start", "click Mode" + mode, "click Level" + level, "click Play", "click CarPlay", "wait 2", "click Continue", "wait 1");
    }
}

public static class Levels
{
    // Drives into each ring of the level's tasks in order and waits for its task to finish.
    public static void FinishTasks(this Game g, params string[] rings)
    {
        foreach (string ring in rings)
            g.Do("enter " + ring, "wait 12", "exit " + ring);
    }

    public static T Find<T>(string name) where T : UnityEngine.Component
    {
        return StandIn.Player.SceneObjects().Where(go => go.name == name).OrderBy(go => !go.activeInHierarchy).First().GetComponent<T>();
    }
}
