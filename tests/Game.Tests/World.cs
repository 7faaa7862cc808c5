using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared player with the example's scenes registered, fresh data folders
/// and the services signed out and empty.
/// </summary>
public abstract class World
{
    protected readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected World()
    {
        UnityPlayer.Reset();
        UnityPlayer.SetFolders(Path.Combine(Folder, "Data"), Path.Combine(Folder, "Persistent"));
        Scenes.Register();
        StoreXMLLoader.currentStoreAsset = null;
        PlayGameServices.signOut();
        PlayGameServices.submittedScores.Clear();
        FBConnector.Instance.comparedScores.Clear();
        CloudStore.isAvailable = false;
        CloudStore.values.Clear();
        AdvertisementManager.interstitialRequests = 0;
    }

    // The game scene, loaded as the loading screen would, and its first frame (the Starts) run.
    protected static void LoadGame()
    {
        Application.LoadLevel(4);
        UnityPlayer.Frame();
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    // Presses the mouse on a world point.
    protected static void PressAt(Vector3 worldPoint)
    {
        UnityPlayer.Press(Camera.main.WorldToScreenPoint(worldPoint));
    }
}
