using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One launch of the program: the game and its host loaded afresh (their statics as at start), a
/// PlayerPrefs file of its own, commands typed to the host and what it answers.
/// </summary>
public sealed class GameSession : IDisposable
{
    readonly GameContext context = new GameContext();
    readonly Assembly host;
    readonly StringWriter output = new StringWriter(), log = new StringWriter();
    readonly TextWriter consoleOut = Console.Out, consoleError = Console.Error;
    public readonly string PrefsPath;

    /// <summary>
    /// Launches the program; with the PlayerPrefs file of an earlier session, as a restart.
    /// </summary>
    public GameSession(string prefsPath = null, params (string key, object value)[] prefs)
    {
        PrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsPath);
        host = context.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        foreach (var (key, value) in prefs)
            Call("UnityEngine.PlayerPrefs", value is int ? "SetInt" : "SetString", key, value);
        Console.SetOut(output);
        Console.SetError(log);
        Call("Host", "Start");
    }

    /// <summary>
    /// A launch after the tutorial, as every launch but the first.
    /// </summary>
    public static GameSession AfterTutorial(params (string key, object value)[] prefs)
    {
        var all = new (string, object)[prefs.Length + 1];
        all[0] = ("IsTutorialComplete", "True");
        prefs.CopyTo(all, 1);
        return new GameSession(null, all);
    }

    /// <summary>
    /// Types the commands and returns what the host answered to them.
    /// </summary>
    public string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (var command in commands) Call("Host", "Execute", command);
        return output.ToString().Substring(start);
    }

    public string Log { get { return log.ToString(); } }

    /// <summary>
    /// Calls a static method of the game, the host or a stand-in in this launch.
    /// </summary>
    public object Call(string type, string method, params object[] args)
    {
        var t = host.GetType(type) ?? context.Game.GetType(type, true);
        return t.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static, null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(null, args);
    }

    public void Dispose()
    {
        Console.SetOut(consoleOut);
        Console.SetError(consoleError);
        context.Unload();
    }

    class GameContext : AssemblyLoadContext
    {
        public GameContext() : base(true) { }

        public Assembly Game { get { return LoadFromAssemblyName(new AssemblyName("Game")); } }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return name.Name == "Game" || name.Name == "Example" ? LoadFromAssemblyPath(path) : null;
        }
    }
}
