using UnityEngine;

/// <summary>
/// Pulls the master cam in towards LimitInner while something blocks the view of the pivot, and
/// lets it back out to the preferred distance when the view is clear.
/// </summary>
public class A3MCScroll : MonoBehaviour
{
	public float LimitInner = 1f;
	public float scrollSpeed = 5f;

	void LateUpdate()
	{
		A3MasterCam masterCam = GetComponent<A3MasterCam>();
		if (!masterCam.isActive || !masterCam.cam)
		{
			return;
		}
		Vector3 local = masterCam.scroller.transform.localPosition;
		float distance = -local.z;
		float target = masterCam.TestLOS(masterCam.collisionLayerMask) ? LimitInner : masterCam.preferredDistance;
		distance = Mathf.Clamp(Mathf.Lerp(distance, target, Time.deltaTime * scrollSpeed), LimitInner, Mathf.Max(LimitInner, masterCam.preferredDistance));
		masterCam.scroller.transform.localPosition = new Vector3(local.x, local.y, -distance);
	}
}
