using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty save and opens the example's scenes as the host does.</summary>
public abstract class Play
{
    protected Play()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
    }

    /// <summary>Loads the scene and runs its first frame, which starts its scripts.</summary>
    protected static void Open(int scene)
    {
        Engine.Load(scene);
        Engine.Frame();
    }

    protected static Vector3 Velocity(GameObject body) => body.GetComponent<Rigidbody>().velocity;

    protected static bool RingsShown(GameObject[] pieces) => pieces.All(p => p.transform.Find("ring").gameObject.activeSelf);

    protected static bool RingsHidden(GameObject[] pieces) => pieces.All(p => !p.transform.Find("ring").gameObject.activeSelf);

    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");
}
