using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts every test from an empty engine with the host's device facts and scenes, and keeps
/// what the game prints so a test can read its log.
/// </summary>
public abstract class TestBase : IDisposable
{
    readonly StringWriter m_log = new StringWriter();
    readonly TextWriter m_console = Console.Out;

    protected TestBase()
    {
        Engine.Reset();
        Host.Setup();
        Console.SetOut(m_log);
    }

    protected string Log
    {
        get { return m_log.ToString(); }
    }

    public void Dispose()
    {
        Console.SetOut(m_console);
        Engine.Reset();
        if (Directory.Exists(Application.persistentDataPath))
        {
            Directory.Delete(Application.persistentDataPath, true);
        }
    }
}
