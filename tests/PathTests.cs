/*
 * Tests Path on paths built from child point objects: length, position and direction by progress
 * from 0 to 1, and a curve's nearest-point query. MakePath adds one child per point in the given
 * order, so points are passed from first to last.
 */
using UnityEngine;
using Xunit;

public class PathTests : GameTest
{
	static Path MakePath(params Vector3[] points)
	{
		GameObject go = new GameObject("Path", typeof(Path));
		foreach (Vector3 p in points) Host.Child(go, "Point").transform.position = p;
		return go.GetComponent<Path>();
	}

	[Fact]
	public void ProgressRunsAlongTheLengthFromTheFirstPointToTheLast()
	{
		Path path = MakePath(new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(0, 0, 20));

		// A straight path through three points on the z axis has length 20. Progress 0.25
		// therefore lies at z 5, and the direction halfway along is forward.
		Assert.Equal(20f, path.internalLength, 2);
		Assert.Equal(path.internalLength, path.SplineLength);
		Assert.True(Vector3.Distance(new Vector3(0, 0, 0), path.GetPos(0)) < 0.01f);
		Assert.True(Vector3.Distance(new Vector3(0, 0, 20), path.GetPos(1)) < 0.01f);
		Assert.True(Vector3.Distance(new Vector3(0, 0, 5), path.GetPos(0.25f)) < 0.05f);
		Assert.True(Vector3.Distance(Vector3.forward, path.GetDir(0.5f)) < 0.01f);
	}

	[Fact]
	public void ACurvedPathPassesThroughItsPointsAndMeasuresDistanceToThem()
	{
		Path path = MakePath(new Vector3(0, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 20));

		// The curve through (10,0,10) must be longer than its two straight legs of sqrt(200) each.
		// The point (13,0,10) lies 3 beyond the middle point, so its nearest progress is 0.5.
		Assert.True(path.internalLength > 2 * Mathf.Sqrt(200));
		Assert.True(Vector3.Distance(new Vector3(10, 0, 10), path.GetPointBezier(0.5f)) < 0.01f);
		float progress;
		float distance = path.GetDistanceToPath(new Vector3(13, 0, 10), out progress);
		Assert.Equal(3f, distance, 1);
		Assert.Equal(0.5f, progress, 2);
	}
}
