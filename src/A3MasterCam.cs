/*
 * Drives a camera rig that follows a player. LateUpdate eases the rig toward the player and damps
 * a child's height toward the character's head bone. AdjustHorizontal and AdjustVertical turn a
 * rotation object by scaled input, clamped to the configured angle ranges. Awake places the child
 * objects from the preferred distances, and Start snapshots the angle settings, the distance and
 * the inner limit of the A3MCScroll component so SetStandardMasterCam can restore them.
 * Sensitivity is kept as a base value in tempMouseSensitivity and turned into mouseSensitivity by
 * OptionsGotChanged, which the sensitivity setters and SetStandardMasterCam call.
 */
using System;
using UnityEngine;

public class A3MasterCam : MonoBehaviour
{
	[Serializable]
	public class CameraColliders
	{
		public GameObject castUpLocation;

		public GameObject castDownLocation;

		public GameObject castLeftLocation;

		public GameObject castRightLocation;
	}

	[Serializable]
	public class Smooth
	{
		public float Location = 15f;

		public float Rotation = 5f;
	}

	[Serializable]
	public class Horizontal
	{
		/// <summary>
		/// Base sensitivity. OptionsGotChanged multiplies it by the global Sensitivity option and
		/// overwrites mouseSensitivity with the result.
		/// </summary>
		[HideInInspector]
		public float tempMouseSensitivity = 15f;

		public float mouseSensitivity = 15f;

		public float minimumAngle = -360f;

		public float maximumAngle = 360f;

		/// <summary>
		/// MemberwiseClone returns a separate object, and every field is a float, so edits to the
		/// copy and to the original stay independent.
		/// </summary>
		public Horizontal Copy()
		{
			return (Horizontal)this.MemberwiseClone();
		}
	}

	[Serializable]
	public class Vertical
	{
		[HideInInspector]
		public float tempMouseSensitivity = 15f;

		public float mouseSensitivity = 15f;

		public float minimumAngle = -60f;

		public float maximumAngle = 60f;

		public Vertical Copy()
		{
			return (Vertical)this.MemberwiseClone();
		}
	}

	/// <summary>
	/// LateUpdate moves the rig only while this is true.
	/// </summary>
	public bool isActive = false;

	public GameObject player;

	public GameObject lookAt;

	public GameObject locationAdjustment;

	public GameObject scroller;

	public GameObject cam;

	public GameObject rotationObject;

	public GameObject straferObject;

	public GameObject adjuster;

	[HideInInspector]
	public CameraColliders camColliders = new CameraColliders();

	public GameObject[] cameraColliders;

	public GameObject cameraSideCollider;

	public GameObject[] backColliders;

	public GameObject baseSideCollider;

	public LayerMask collisionLayerMask;

	public Smooth smooth = new Smooth();

	public Horizontal horizontal = new Horizontal();

	public Vertical vertical = new Vertical();

	public float preferredDistance = 5f;

	public bool automaticRotation = false;

	/// <summary>
	/// NoHorizontal sets this when automaticRotation is enabled, and every AdjustHorizontal call
	/// clears it.
	/// </summary>
	public bool automaticRotationOn = false;

	/// <summary>
	/// Copies of horizontal and vertical as they were at Start, so field edits leave them as they
	/// were.
	/// </summary>
	private Horizontal standardHorizontal;

	private Vertical standardVertical;

	private float standardPreferredDistance;

	private float standardInnerLimit;

	public float preferredSideDistance;

	public float sideDistance;

	public float moveDamping;

	private float localRotationZ;

	/// <summary>
	/// Accumulated pitch and yaw. The Adjust methods add input here, clamp the total, then write it
	/// back to the rotation object.
	/// </summary>
	private float vRotation;

	private float hRotation;

	private bool cameraCollisionCheck;
	
	private bool activateFPS = false;

	private float smoothDampVelocity;

	private void Awake()
	{
		print ("CameraAwakening");
		this.vRotation = this.rotationObject.transform.eulerAngles.x;
		this.hRotation = this.rotationObject.transform.eulerAngles.y;
		// Starts the rotation object at the middle of each angle range. With the default ranges of
		// -60..60 and -360..360 that is pitch 0 and yaw 0.
		this.rotationObject.transform.localEulerAngles = new Vector3((this.vertical.minimumAngle + this.vertical.maximumAngle) / 2f, (this.horizontal.minimumAngle + this.horizontal.maximumAngle) / 2f, this.rotationObject.transform.localEulerAngles.z);
		// Negated so that a positive preferredSideDistance shifts the strafer toward local -x.
		this.straferObject.transform.localPosition = new Vector3(this.preferredSideDistance * -1f, this.straferObject.transform.localPosition.y, this.straferObject.transform.localPosition.z);
		// Puts the scroller preferredDistance units back along local z, so the default of 5 gives
		// z = -5.
		this.scroller.transform.localPosition = new Vector3(this.scroller.transform.localPosition.x, this.scroller.transform.localPosition.y, this.preferredDistance * -1f);
	}

	private void Start()
	{
		print ("CameraStart");
		this.standardHorizontal = this.horizontal.Copy();
		this.standardVertical = this.vertical.Copy();
		this.standardPreferredDistance = this.preferredDistance;
		// Needs an A3MCScroll on the same GameObject. Its LimitInner at Start is the value
		// SetStandardMasterCam restores.
		this.standardInnerLimit = this.gameObject.GetComponent<A3MCScroll>().LimitInner;
	}

	public void SetCam(GameObject newCam)
	{
		this.cam = newCam;
		// Parents the new camera under adjuster, so it moves with the rig's rotation and offsets.
		this.cam.transform.parent = this.adjuster.transform;
	}

	public void AdjustHorizontal(float horiz)
	{
		// Input is subtracted: with sensitivity 15, an input of 0.1 lowers the yaw by 1.5 degrees.
		this.hRotation -= horiz * this.horizontal.mouseSensitivity;
		this.hRotation = this.AngleClamp(this.hRotation, this.horizontal.minimumAngle, this.horizontal.maximumAngle);
		this.rotationObject.transform.localEulerAngles = new Vector3(this.rotationObject.transform.localEulerAngles.x, this.hRotation, this.rotationObject.transform.localEulerAngles.z);
		// A manual turn stops automatic rotation until NoHorizontal turns it back on.
		this.automaticRotationOn = false;
	}

	public void NoHorizontal()
	{
		if (this.automaticRotation)
		{
			this.automaticRotationOn = true;
		}
	}

	public void AdjustVertical(float vertic)
	{
		this.vRotation -= vertic * this.vertical.mouseSensitivity;
		this.vRotation = this.AngleClamp(this.vRotation, this.vertical.minimumAngle, this.vertical.maximumAngle);
		this.rotationObject.transform.localEulerAngles = new Vector3(this.vRotation, this.rotationObject.transform.localEulerAngles.y, this.rotationObject.transform.localEulerAngles.z);
	}

	private void Update()
	{
	}

	private void LateUpdate()
	{
		if (isActive)
		{
			// Exponential easing. At 60 fps with Location 15 the factor is 0.25, so the rig closes
			// a quarter of the remaining gap each frame.
			this.transform.position = Vector3.Lerp(this.transform.position, this.player.transform.position, Time.deltaTime * this.smooth.Location);
			// Only the height follows the head bone of the player's CharacterSetup.
			// smoothDampVelocity carries SmoothDamp's velocity between frames, and moveDamping is
			// its smoothing time.
			locationAdjustment.transform.position = new Vector3(this.locationAdjustment.transform.position.x, Mathf.SmoothDamp(this.locationAdjustment.transform.position.y, this.player.GetComponent<CharacterSetup>().HeadBone.transform.position.y, ref this.smoothDampVelocity, this.moveDamping), this.locationAdjustment.transform.position.z);
		}
	}

	/// <summary>
	/// Wraps by 360 at most once, then clamps. For example, -370 becomes -10, which stays inside
	/// -60..60, while 100 clamps to 60.
	/// </summary>
	public float AngleClamp(float rotation, float min, float max)
	{
		if (rotation < -360f)
		{
			rotation += 360f;
		}
		if (rotation > 360f)
		{
			rotation -= 360f;
		}
		rotation = Mathf.Clamp(rotation, min, max);
		return rotation;
	}

	public bool TestLOS(LayerMask LOSLayer)
	{
		// Casts from the camera toward the rotation object over exactly the distance between them.
		// A true result means a collider on LOSLayer lies in between.
		Vector3 direction = this.rotationObject.transform.position - this.cam.transform.position;
		return Physics.Raycast(this.cam.transform.position, direction, direction.magnitude, LOSLayer);
	}

	public void SetStandardMasterCam()
	{
		// Restores copies rather than the snapshots themselves, so later setter calls can't change
		// the stored standards. OptionsGotChanged then rebuilds mouseSensitivity from the restored
		// base values.
		this.vertical = this.standardVertical.Copy();
		this.horizontal = this.standardHorizontal.Copy();
		this.preferredDistance = this.standardPreferredDistance;
		this.gameObject.GetComponent<A3MCScroll>().LimitInner = this.standardInnerLimit;
		this.OptionsGotChanged();
	}

	public void SetSensitivityX(float x)
	{
		this.horizontal.tempMouseSensitivity = x;
		this.OptionsGotChanged();
	}

	public void SetSensitivityY(float y)
	{
		this.vertical.tempMouseSensitivity = y;
		this.OptionsGotChanged();
	}

	public void SetVerticalAngleUp(float up)
	{
		// A smaller pitch tilts the view upward, so the upward limit is the range minimum and the
		// downward limit is its maximum.
		this.vertical.minimumAngle = up;
	}

	public void SetVerticalAngleDown(float down)
	{
		this.vertical.maximumAngle = down;
	}

	public void SetPreferredDistance(float distance)
	{
		this.preferredDistance = distance;
	}

	public void SetInnerLimit(float limitInner)
	{
		this.gameObject.GetComponent<A3MCScroll>().LimitInner = limitInner;
	}

	public void SetBehindPlayer()
	{
		if (Data.Player)
		{
			// Takes only the player's yaw and keeps the current pitch. It syncs hRotation and
			// vRotation so the next Adjust call continues from this pose.
			float y = this.player.transform.eulerAngles.y;
			this.rotationObject.transform.eulerAngles = new Vector3(this.rotationObject.transform.eulerAngles.x, y, this.rotationObject.transform.eulerAngles.z);
			this.hRotation = y;
			this.vRotation = this.rotationObject.transform.eulerAngles.x;
			// Euler angles read back in 0..360, so an upward pitch of -30 comes back as 330.
			if (this.vRotation > 180f)
			{
				this.vRotation -= 360f;
			}
		}
	}

	public void OptionsGotChanged()
	{
		// Adds 0.05 to the option so that a zero setting still turns the camera. For example, an
		// option of 0.45 with base 15 gives 15 × 0.5 = 7.5.
		float sensitivity = ((Options.Option)Options.optionTable["Sensitivity"]).Value;
		sensitivity += 0.05f;
		this.vertical.mouseSensitivity = this.vertical.tempMouseSensitivity * sensitivity;
		this.horizontal.mouseSensitivity = this.horizontal.tempMouseSensitivity * sensitivity;
	}
}
