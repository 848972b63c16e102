/*
 * Checks a thrown seed in three ways. The throw speed computed for a flight time must carry the
 * seed from origin to target under gravity. An idle seed must be removed after a fixed number of
 * frames. A seed that hits something must spawn its explosion at the contact point, while passing
 * through boxes tagged Money or Seed. Each test starts a fresh game and drives it frame by frame
 * with Engine.Frame.
 */
using UnityEngine;
using Xunit;

public class PlantSeedTests
{
    // A seed as a scene would make it: a falling body with a box collider.
    static PlantSeed Seed(Vector3 at, Vector3 velocity)
    {
        var seed = new GameObject("Seed");
        seed.AddComponent<BoxCollider>();
        seed.AddComponent<Rigidbody>().velocity = velocity;
        seed.transform.position = at;
        PlantSeed plant = seed.AddComponent<PlantSeed>();
        // The explosion prefab is a separate object carrying a ParticleSystem; the hit test later
        // finds the copy spawned from it by name.
        var explosion = new GameObject("Explosion") { asset = true };
        plant.explosionPrefab = explosion.AddComponent<ParticleSystem>();
        return plant;
    }

    static GameObject Box(string tag, Vector3 at)
    {
        var box = new GameObject("Box") { tag = tag };
        box.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        box.transform.position = at;
        return box;
    }

    [Fact]
    public void TheThrowSpeedReachesTheTargetUnderGravityAndTheSeedGoesAfter3s()
    {
        Game.Start();
        PlantSeed seed = Seed(new Vector3(100, 0, 0), Vector3.zero);
        Vector3 origin = new Vector3(1, 2, 3), target = new Vector3(11, -4, 23);
        Vector3 v = seed.calculateBestThrowSpeed(origin, target, 2);
        // Kinematics check with t = 2: origin + v·t + ½·g·t² must land on the target, so v has to
        // cover the displacement (10, -6, 20) and make up for the gravity drop over 2 seconds.
        Vector3 reached = origin + v * 2 + Physics.gravity * (0.5f * 2 * 2);
        Assert.True((reached - target).magnitude < 1e-3f, reached.ToString());
        // The seed is still alive after 176 frames and gone within 10 more, which brackets its
        // lifetime.
        for (int i = 0; i < 176; i++) Engine.Frame();
        Assert.True(seed);
        for (int i = 0; i < 10; i++) Engine.Frame();
        Assert.False(seed.gameObject);
    }

    [Fact]
    public void AHitExplodesAtTheContactButMoneyAndSeedsAreIgnored()
    {
        Game.Start();
        PlantSeed seed = Seed(new Vector3(100, 0, 0), new Vector3(0, 0, 50));
        // Boxes are 2 units deep, so Money spans z 2–4, Seed 5–7 and the untagged box 9–11; the
        // seed moving along +z must pass the first two untouched.
        Box("Money", new Vector3(100, 0, 3));
        Box("Seed", new Vector3(100, 0, 6));
        Box("Untagged", new Vector3(100, 0, 10));
        for (int i = 0; i < 6; i++) Engine.Frame();
        Assert.True(seed.gameObject);
        for (int i = 0; i < 6; i++) Engine.Frame();
        Assert.False(seed.gameObject);
        // Unity names instantiated copies with a (Clone) suffix, so this finds the explosion
        // spawned from the prefab.
        GameObject explosion = GameObject.Find("Explosion(Clone)");
        // The explosion sits near z = 9, the untagged box's near face, and its up axis points
        // along -z, back against the seed's travel.
        Assert.InRange(explosion.transform.position.z, 8.5f, 9.5f);
        Assert.True((explosion.transform.rotation * Vector3.up - new Vector3(0, 0, -1)).magnitude < 1e-4f);
    }
}
