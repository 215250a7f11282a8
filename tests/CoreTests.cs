/*
 * Checks three frame-driven components on objects built in code: one that spins and pulses a
 * transform, one that steps toward a target and stops on it, and one that removes its object when
 * its particle burst ends. Each test clears the scene, advances set frame times and compares the
 * results with values worked out from those times.
 */
using System;
using UnityEngine;
using Xunit;

public class CoreTests
{
	[Fact]
	public void RotateAndScaleSpinsAndScalesFromTheFrameTime()
	{
		World.Clear();
		GameObject go = new GameObject("Spinner");
		go.transform.localScale = Vector3.one * 2;
		go.AddComponent<RotateAndScale>();

		Engine.RunFrame(0.1f);
		Engine.RunFrame(0.1f);

		// 15 degrees a second about z, and the original scale times sin(dt * 3) + 1.
		float scale = 2 * (MathF.Sin(0.3f) + 1);
		// The rotation adds up over both frames, 15 × 0.2 = 3 degrees, while the scale stays 2 ×
		// (sin 0.3 + 1) ≈ 2.59 and does not compound.
		float radians = 3 * Mathf.Deg2Rad;
		Assert.True(go.transform.localScale == Vector3.one * scale);
		Assert.True(go.transform.TransformPoint(new Vector3(1, 0, 0)) == new Vector3(MathF.Cos(radians), MathF.Sin(radians), 0) * scale);
	}

	[Fact]
	public void MoveTowardsTargetStepsAndSnapsWithoutOvershooting()
	{
		World.Clear();
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(1, 6, 0);
		Transform parent = new GameObject("Parent").transform;
		// With the parent at (1, 0, 0) scaled by 2, the mover starts at world (1, 0, 0), 6 units
		// below the target.
		parent.localPosition = new Vector3(1, 0, 0);
		parent.localScale = Vector3.one * 2;
		GameObject mover = new GameObject("Mover");
		mover.transform.SetParent(parent);
		mover.AddComponent<MoveTowardsTarget>().target = target;

		// speed 10: half a second steps 5 units in world space, under a scaled parent.
		Engine.RunFrame(0.5f);
		Assert.True(mover.transform.position == new Vector3(1, 5, 0));
		Assert.True(mover.transform.localPosition == new Vector3(0, 2.5f, 0));

		// Only 1 unit is left, less than a 5-unit step, so the mover must land exactly on the
		// target.
		Engine.RunFrame(0.5f);
		Assert.True(mover.transform.position == target.position);
	}

	[Fact]
	public void DestroyWhenEmptyRemovesItsObjectOnceTheBurstIsOver()
	{
		World.Clear();
		GameObject burst = new GameObject("Burst");
		burst.AddComponent<ParticleSystem>().startLifetime = 1;
		burst.AddComponent<DestroyWhenEmpty>();
		GameObject plain = new GameObject("Plain");
		plain.AddComponent<DestroyWhenEmpty>();

		// 27 frames here and 6 later make 1.1 seconds, which brackets the one-second lifetime set
		// above.
		World.Run(0.9f);
		Assert.True(burst != null);

		World.Run(0.2f);
		Assert.True(burst == null);
		Assert.Null(GameObject.Find("Burst"));
		Assert.True(plain != null);
	}
}
