// A plain stand-in for Unity: scene loading, which the host carries out.
using System;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // The scene loads at the end of the frame.
    public static void LoadScene(int sceneBuildIndex)
    {
        Console.WriteLine($"scene {sceneBuildIndex}");
        Host.sceneAskedFor = sceneBuildIndex;
    }
}
