/*
 * Drives the laser components through fixed-length frames and checks that a laser moves, bounces
 * off box-collider walls, spawns from a prefab and is removed. Further tests cover the helpers
 * that clear lasers or hide renderers, and the beat-timed laser sets and flicker. Lasers are
 * counted with FindObjectsOfType, which skips inactive objects, so a count shows which lasers are
 * still live. The flicker test is repeatable because SceneTest's constructor seeds Random.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LaserTests : SceneTest {

	/// <summary>
	/// Counts active MonoBehaviours of the given type or a subclass. A component on an inactive
	/// object, or under an inactive parent, is not counted.
	/// </summary>
	static int Alive (Type type) {
		return UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Count(type.IsInstanceOfType);
	}

	[Theory]
	[InlineData(typeof(S02_Laser))]
	[InlineData(typeof(S03_Laser))]
	public void LaserGrowsBouncesHoldsShrinksAndIsDestroyed (Type type) {
		new GameObject("Master").AddComponent<Master>();
		// Walls 1 unit thick, centred at z = ±10.5, put their near faces at z = ±10, in the path
		// of a laser that travels along +z.
		foreach(float z in new[] { 10.5f, -10.5f }) {
			GameObject wall = new GameObject("Wall");
			wall.transform.position = new Vector3(0f, 0f, z);
			wall.transform.localScale = new Vector3(20f, 20f, 1f);
			wall.AddComponent<BoxCollider>();
		}
		GameObject prefabs = new GameObject("Prefabs");
		// The parent is inactive, so the prefab's own laser never updates and Alive never counts
		// it.
		prefabs.SetActive(false);
		GameObject prefab = new GameObject("Laser");
		prefab.transform.parent = prefabs.transform;
		Component prefabBeam = prefab.AddComponent(type);
		Player.Set(prefabBeam, "speed", 10f);
		Player.Set(prefabBeam, "prefab", prefab);
		GameObject laser = new GameObject("Laser");
		Component beam = laser.AddComponent(type);
		Player.Set(beam, "speed", 10f);
		Player.Set(beam, "idlesize", 1f);
		Player.Set(beam, "prefab", prefab);

		Player.Step(0.5f);
		Near(new Vector3(0f, 0f, 2.5f), laser.transform.position);
		Near(1.25f, laser.transform.localScale.z);
		Assert.Equal(1, Alive(type));
		Player.Step(1f);
		Near(new Vector3(0f, 0f, 5f), laser.transform.position);
		Near(2.5f, laser.transform.localScale.z);
		// At speed 10 the laser has had time to reach the wall face at z = 10. The second live
		// laser can only be the bounce made from the prefab.
		Assert.Equal(2, Alive(type));
		Player.Step(1f);
		Near(new Vector3(0f, 0f, 7.5f), laser.transform.position);
		Near(1.25f, laser.transform.localScale.z);
		Player.Step(1f);
		Assert.False(laser.activeInHierarchy);
		Assert.Equal(2, Alive(type));

		GameObject miss = new GameObject("Miss");
		// Turned 90° about y, this laser heads along x, where no wall stands, and it is expected
		// to be gone within 0.1 s.
		miss.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		miss.AddComponent(type);
		Player.Step(0.1f);
		Assert.False(miss.activeInHierarchy);
	}

	[Fact]
	public void LaserCleanupDestroysEveryS03LaserWhenDisabled () {
		for(int i = 0; i < 2; i++) {
			new GameObject("S03").AddComponent<S03_Laser>().enabled = false;
		}
		new GameObject("S02").AddComponent<S02_Laser>().enabled = false;
		LaserCleanup cleanup = new GameObject("Cleanup").AddComponent<LaserCleanup>();
		Player.Step(0f);
		Assert.Equal(2, Alive(typeof(S03_Laser)));
		// Disabling the cleanup removes only the S03 lasers, even though they were disabled
		// components on active objects. The S02 laser stays.
		cleanup.enabled = false;
		Player.Step(0f);
		Assert.Equal(0, Alive(typeof(S03_Laser)));
		Assert.Equal(1, Alive(typeof(S02_Laser)));
	}

	[Fact]
	public void EnableRendererRecursivelySwitchesEveryRendererUnderTheObject () {
		GameObject root = new GameObject("Root"), middle = new GameObject("Middle"), leaf = new GameObject("Leaf"), other = new GameObject("Other");
		middle.transform.parent = root.transform;
		leaf.transform.parent = middle.transform;
		MeshRenderer[] under = { root.AddComponent<MeshRenderer>(), leaf.AddComponent<MeshRenderer>() };
		MeshRenderer outside = other.AddComponent<MeshRenderer>();
		Utilities.EnableRendererRecursively<MeshRenderer>(root, false);
		Assert.All(under, r => Assert.False(r.enabled));
		Assert.True(outside.enabled);
		Utilities.EnableRendererRecursively<MeshRenderer>(root);
		Assert.All(under, r => Assert.True(r.enabled));
	}

	[Fact]
	public void LaserAnimatorSwitchesASetOnAtItsBeatAndFadesItOut () {
		Music();
		GameObject set = new GameObject("Set");
		Material material = new Material(null);
		GameObject animator = new GameObject("Animator");
		animator.SetActive(false);
		animator.AddComponent<LaserAnimator>().sets = new[] {
			new LaserAnimator.LaserSet { set = set, mtl = material, color = new Color(1f, 0f, 0f), duration = 2f, ontimes = new[] { 4f } }
		};
		animator.SetActive(true);
		Assert.False(set.activeSelf);
		SeekBeat(3f);
		SeekBeat(4.5f);
		Assert.True(set.activeSelf);
		// Counting from the 4.5-beat frame where the set came on, 0.3 s is 0.65 beats at 130 BPM.
		// That is 0.325 of the 2-beat duration, and 1 − 0.325 = 0.675 for both red and alpha.
		// Another 0.7 s makes 2.17 beats, past the duration.
		Player.Step(0.3f);
		Near(new Color(0.675f, 0f, 0f, 0.675f), material.GetColor("_Color"));
		Player.Step(0.7f);
		Assert.False(set.activeSelf);
	}

	[Fact]
	public void LaserFlickerRerollsEachLaserOnceABeatWithATenPercentChance () {
		Music();
		GameObject[] lasers = Enumerable.Range(0, 20).Select(i => new GameObject("Laser")).ToArray();
		Player.Set(new GameObject("Flicker").AddComponent<LaserFlicker>(), "laser", lasers);
		int on = 0;
		for(int beat = 1; beat <= 50; beat++) {
			SeekBeat(beat + 0.3f);
			bool[] state = lasers.Select(l => l.activeSelf).ToArray();
			SeekBeat(beat + 0.7f);
			Assert.Equal(state, lasers.Select(l => l.activeSelf));
			on += state.Count(s => s);
		}
		// 20 lasers over 50 beats give 1000 samples, so a 10% chance expects about 100 lasers on.
		Assert.InRange(on, 60, 140);
	}
}
