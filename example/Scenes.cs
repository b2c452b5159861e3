// The host's part: the plainest scenes and assets that let the game run, built with the engine's
// own calls (what the scene files and the Inspector would hold).
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
    }
}
