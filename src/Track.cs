/*
 * Scrolls a track texture by the wheel's spin and rebuilds a RageSpline mesh through the given
 * points in each LateUpdate.
 */
using UnityEngine;
using Lastbullets.Ingames;

public class Track : MonoBehaviour
{
	public float speedScale = 0.1f;
	public RageSpline line;
	public Transform[] points;
	public Rigidbody2D wheelRigibody;
	private Vector2 offset;
	void Start () {}

	void LateUpdate ()
	{
		offset.x += wheelRigibody.angularVelocity * speedScale * Time.deltaTime;
		// The offset resets to 0 past ±1 rather than wrapping, so 1.05 becomes 0, not 0.05.
		if (offset.x > 1)
		{
			offset.x = 0;
		}
		if (offset.x < -1)
		{
			offset.x = 0;
		}
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
		for (int i = 0; i < points.Length; i++)
		{
 			// Point i of the spline follows points[i], so the spline needs at least as many
 			// points.
 			line.SetPointWorldSpace(i, points[i].position);
		}
		line.RefreshMesh(true, false, false);
	}
}
