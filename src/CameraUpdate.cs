using UnityEngine;

/// <summary>
/// Eases the active cam setting from where it was to its handler's origin over the fade time.
/// </summary>
public class CameraUpdate : MonoBehaviour
{
	private float fadeTime;
	private float timer = -1;
	private Vector3 startPosition;
	private Quaternion startRotation;

	/// <summary>
	/// Registers the fade script; the master cam rig just built takes the options chosen before it.
	/// </summary>
	public void Initialize()
	{
		CameraManager.camUpdate = this;
		CameraManager.MasterCam.GetComponent<A3MasterCam>().OptionsGotChanged();
	}

	public void StartFade(float time)
	{
		fadeTime = time;
		timer = 0;
		startPosition = CameraManager.ActiveCamSetting.transform.localPosition;
		startRotation = CameraManager.ActiveCamSetting.transform.localRotation;
	}

	public void StopFade()
	{
		timer = -1;
	}

	void LateUpdate()
	{
		if (timer < 0)
		{
			return;
		}
		timer += Time.deltaTime;
		float t = fadeTime > 0 ? timer / fadeTime : 1;
		Transform setting = CameraManager.ActiveCamSetting.transform;
		setting.localPosition = Vector3.Lerp(startPosition, Vector3.zero, t);
		setting.localRotation = Quaternion.Lerp(startRotation, Quaternion.identity, t);
		if (t >= 1)
		{
			timer = -1;
		}
	}
}
