using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scene with the given prefs and drives it with the example's own commands.
static class Game
{
    public static Controller Start(params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        return Scene.Build();
    }

    public static Controller Owned(params (string key, int value)[] prefs) =>
        Start(prefs.Concat(new[] { ("Setted", 1), ("Music", 1) }).ToArray());

    public static void Run(this Controller c, params string[] lines)
    {
        foreach (string line in lines) Program.Run(c, line);
    }

    public static GameObject[] Parts(GameObject holder) =>
        Enumerable.Range(0, holder.transform.childCount).Select(i => holder.transform.GetChild(i).gameObject).ToArray();

    public static Transform Ship(this Controller c) => c.SpaceShips[c.currentSpaceShip].transform;

    public static BoxCollider Body(this Controller c) => c.Ship().GetChild(0).GetComponent<BoxCollider>();

    // Flies with the collider off until the ship is past z.
    public static void FlyPast(this Controller c, float z)
    {
        c.Body().enabled = false;
        while (c.Ship().position.z < z) Engine.Frame();
        c.Body().enabled = true;
    }

    // Puts an island of the first band in the ship's path and flies into it.
    public static GameObject CrashAhead(this Controller c)
    {
        GameObject island = Object.Instantiate(c.field.Islands1[0], c.Ship().position + new Vector3(0, 0, 10), Quaternion.identity);
        for (int i = 0; i < 60 && c.State != Controller.GameState.CrashMode; i++) Engine.Frame();
        Assert.Equal(Controller.GameState.CrashMode, c.State);
        return island;
    }
}
