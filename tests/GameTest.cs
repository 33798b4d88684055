using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine with the host's scenes and prefabs registered, and the
/// game's own statics back at their start. A test fails if the game threw anywhere in its frames.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected List<string> loaded = new List<string>();

    protected GameTest()
    {
        Engine.Reset();
        CityScene.hasLoadCity = false;
        VehicleType.vehicleTypeList.Clear();
        CargoZoneInVehicle.truckCargoZoneList.Clear();
        UnityEngine.Random.generator = new System.Random(1);
        Host.Register();
        Engine.sceneLoaded = name => loaded.Add(name);
    }

    public void Dispose()
    {
        Assert.DoesNotContain(Engine.log, line => line.StartsWith("Error: ") && line.Contains("Exception"));
    }

    /// <summary>Loads a scene as the game would and runs its first frame.</summary>
    protected void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Step(0.02f);
        Engine.Step(0.02f);
    }

    protected static void Run(float seconds, float dt = 0.02f)
    {
        Engine.Run(seconds, dt);
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static GameObject Named(string name)
    {
        return Resources.FindObjectsOfTypeAll<GameObject>().First(go => go.name == name);
    }

    protected static UserData User { get { return global::Main.Sington().GetUserData(); } }
}
