using UnityEngine;

/// <summary>
/// Zooms its camera towards an object or a screen point over a time, stopping ForceDist short of
/// it, and back to where it started.
/// </summary>
public class ScrollCamera : MonoBehaviour
{
	private Vector3 origin;
	private Vector3 from;
	private Vector3 to;
	private float time;
	private float timer = -1;
	private bool zoomed;

	public void GetZoomPoint(string objectName, int seconds, float ForceDist)
	{
		ZoomTo(GameObject.Find(objectName).transform.position, seconds, ForceDist);
	}

	/// <summary>
	/// The zoom point is what the screen point shows, or 10 units along its ray.
	/// </summary>
	public void GetZoomPoint(Vector2 screenPoint, int seconds, float ForceDist)
	{
		Ray ray = GetComponent<Camera>().ScreenPointToRay(screenPoint);
		RaycastHit hit;
		ZoomTo(Physics.Raycast(ray, out hit) ? hit.point : ray.GetPoint(10), seconds, ForceDist);
	}

	void ZoomTo(Vector3 point, float seconds, float ForceDist)
	{
		if (!zoomed)
		{
			origin = transform.position;
		}
		zoomed = true;
		Move(point - (point - transform.position).normalized * ForceDist, seconds);
	}

	public void ZoomBack()
	{
		if (zoomed)
		{
			zoomed = false;
			Move(origin, time);
		}
	}

	void Move(Vector3 target, float seconds)
	{
		from = transform.position;
		to = target;
		time = seconds;
		timer = 0;
	}

	void Update()
	{
		if (timer < 0)
		{
			return;
		}
		timer += Time.deltaTime;
		transform.position = Vector3.Lerp(from, to, time > 0 ? timer / time : 1);
		if (timer >= time)
		{
			timer = -1;
		}
	}
}
