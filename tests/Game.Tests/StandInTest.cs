using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: the engine's static state is shared, so each test starts from a reset stand-in.
/// </summary>
public abstract class StandInTest : IDisposable
{
    protected StandInTest()
    {
        StandIn.Reset();
    }

    public void Dispose()
    {
        StandIn.Reset();
    }
}
