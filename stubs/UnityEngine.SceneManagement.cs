// A stand-in for the Unity engine's scene loading, which does not run here.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // Builders in place of scene files.
    public static readonly Dictionary<string, Action> scenes = new();

    public static void LoadScene(string name)
    {
        Engine.objects.Clear();
        scenes[name]();
    }
}
