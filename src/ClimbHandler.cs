/*
 * Drives a character climbing between hold objects: direction input picks the next hold, the
 * animator is told how to move, and the player is lerped onto the hold while hand IK reaches for
 * it. GiveInput acts only in one of three idle climb states; it maps the best-ranked direction to
 * a moveDestination code and asks SetClosestCC for the nearest hold in that direction. A hold
 * nearer than grabDistance becomes activeObj and sets getMoving, while one within jumpDistance
 * sets getJumping and turns into a jump once Jump has set jump1. LateUpdate turns these flags into
 * animator parameters and starts moveTimer, which Update counts down to move Data.Player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[AddComponentMenu("Main/Modules/Climb Handler")]
public class ClimbHandler : MonoBehaviour {
	
	private Animator animator;
	public AudioClip[] jumpSounds;
	private int lastSound;
	/// <summary>
	/// The largest angle, in degrees, between the input direction and the direction to a candidate
	/// hold for SetClosestCC to consider that hold.
	/// </summary>
	public float toleranceAngle = 40;
	/// <summary>
	/// Holds closer than this are reached by a normal step, holds from here up to jumpDistance need
	/// a jump, and holds at or beyond jumpDistance are ignored. With 40 and 100, a hold 30 away is
	/// stepped to and one 70 away is jumped to.
	/// </summary>
	public float grabDistance = 40;
	public float jumpDistance = 100;
	/// <summary>
	/// The candidate holds searched by SetClosestCC. Nothing in this class adds to the list, and an
	/// empty list makes every search fail.
	/// </summary>
	[HideInInspector]public ArrayList ClimbComponents = new ArrayList();
	[HideInInspector]public float moveValue;
	/// <summary>
	/// The hold the player is on now. Update's lerp, GiveInput, InputLetGo, GetHandPoint and
	/// checkForOffset all dereference it, so it must be set, for example by GrabStone, before
	/// climbing starts.
	/// </summary>
	public GameObject activeObj;
	/// <summary>
	/// The nearest candidate found by SetClosestCC, kept until LateUpdate commits a jump to it.
	/// </summary>
	[HideInInspector]public GameObject tempObj;
	public bool resetToIdle = true;
	public bool resetToIdle2 = false;
	[HideInInspector]public bool getMoving = false;
	[HideInInspector]public bool getJumping = false;
	/// <summary>
	/// jump1 records a jump request. SetClosestCC promotes it to jump2 only when the chosen hold
	/// lies in jump range, and LateUpdate jumps only when getJumping and jump2 are both set.
	/// </summary>
	[HideInInspector]public bool jump1 = false;
	[HideInInspector]public bool jump2 = false;
	[HideInInspector]public bool deactivateJump = false;
	/// <summary>
	/// Lerp progress, counting from 1 down toward 0 at speed per second. A value of -1 means no
	/// move is running, and SetClosestCC requires that before it accepts a new target.
	/// </summary>
	[HideInInspector]public float moveTimer = -1;
	/// <summary>
	/// Direction code: 1 left, 2 right, 3 up, 4 down, 5 left-up, 6 right-up, 7 left-down, 8
	/// right-down, 9 forward, 10 back, 0 none. It is sent as ClimbDirection, with 10 added for
	/// jumps.
	/// </summary>
	[HideInInspector]public int moveDestination = 0;
	public float movingTime = 2;
	/// <summary>
	/// getDirection reads this value through the ClimbHandler on Data.Player. The first list
	/// entry's angle must be below it, or the input counts as Nothing.
	/// </summary>
	public float differentAngle = 40;
	public bool checkOffset = false;
	public Vector3 PositionOffset;
	public float OffsetDeep = 0f;
	public float OffsetHorizontal = 0f;
	public float OffsetVertical = 0f;
	public Vector3 RotationOffset;
	
	public enum ClimbDirection {Nothing=0,Up = 1,Down = 2,Left = 3, Right = 4, Forward = 5, Back = 6, LeftUp = 7, LeftDown = 8, RightUp = 9, RightDown = 10};
	
	[HideInInspector]public Vector3 inputVector;
	[HideInInspector]public Vector3 startPosition;
	[HideInInspector]public Vector3 targetPosition;
	[HideInInspector]public Quaternion startRotation;

	public bool endClimbing = false;
	public GameObject ClimpComponentCollider;

	
	/// <summary>
	/// Hashes of the three idle climb states. GiveInput and the main block of LateUpdate act only
	/// while layer 0 is in one of them.
	/// </summary>
	private static int braceIdleState = Animator.StringToHash("BasicMovement.ClimbBraceIdle");
	private static int HangIdleState = Animator.StringToHash("BasicMovement.HangIdle");
	private static int ApeHangIdleState = Animator.StringToHash("BasicMovement.ApeHangIdle");

	void Start () {
		animator = GetComponent<Animator> ();
		currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
	}
	

	void Update () {
		// Refreshed every frame; GiveInput and LateUpdate compare against this cached value.
		currentBaseState = animator.GetCurrentAnimatorStateInfo(0);
		// checkOffset re-snaps this object onto activeObj, with the offsets applied, every frame
		// before the lerp below runs.
		if(checkOffset){
			checkForOffset();
		}
		moveValue = animator.GetFloat ("Moving");
		// Leaving the idle states cancels any pending jump stages and sets ClimbDirection back to
		// 0.
		if(currentBaseState.nameHash!= braceIdleState && currentBaseState.nameHash!= HangIdleState &&  currentBaseState.nameHash!= ApeHangIdleState)
		{
			ResetJump();
			animator.SetInteger("ClimbDirection",0);
			jump1 = false;
			jump2 = false;
			getJumping = false;
		}
		if(moveTimer >0)
		{
			// Example with speed 1: starting from 1, a 0.25 s frame leaves 0.75 and gives a lerp
			// value of 0.25. The frame that takes the timer below 0 uses lerp value 1 and marks
			// the timer idle with -1.
			moveTimer -= Time.deltaTime*speed;
			float lerpvalue = 0;
			if(moveTimer < 0)
			{
				moveTimer = -1;
				lerpvalue = 1;
				// The hand targets move to the new hold when the move completes.
				leftHandTarget = GetHandPoint(0);
				rightHandTarget = GetHandPoint(1);
			}
			else
			{
				lerpvalue =1-moveTimer;
			}
			Data.Player.transform.position = Vector3.Lerp(startPosition,targetPosition,lerpvalue);
			// Rotation eases toward the hold's Euler angles plus RotationOffset, the same pose
			// GrabStone snaps to when it runs without animation.
			Data.Player.transform.rotation = Quaternion.Lerp(startRotation,Quaternion.Euler(activeObj.transform.eulerAngles+RotationOffset),lerpvalue);
		}
	}
	
	
	/// <summary>
	/// Only the first list entry is examined. If its angle is not below the Player's
	/// differentAngle, or its name is not listed, the result is Nothing.
	/// </summary>
	public ClimbDirection getDirection (List<InputManager.Angle> list){
		if(list[0].angle < Data.Player.GetComponent<ClimbHandler> ().differentAngle)
		{
			switch(list[0].name)
			{
			
			case "up":
				return ClimbDirection.Up;
			case "down":
				return ClimbDirection.Down;
			case "left":
				return ClimbDirection.Left;
			case "right":
				return ClimbDirection.Right;
			case "forward":
				return ClimbDirection.Forward;
			case "back":
				return ClimbDirection.Back;
			case "leftUp":
				return ClimbDirection.LeftUp;
			case "leftDown":
				return ClimbDirection.LeftDown;
			case "rightUp":
				return ClimbDirection.RightUp;
			case "rightDown":
				return ClimbDirection.RightDown;
			default:
				return ClimbDirection.Nothing;
			}
		}
		else{
			return ClimbDirection.Nothing;
		}
	}
	
	
	
	/// <summary>
	/// Each direction sets moveDestination and a world-space inputVector. The diagonals add world
	/// up or down to the character's right or left axis; for example, left-up is -right + (0,1,0).
	/// </summary>
	public void GiveInput(List<InputManager.Angle> list)
	{
		if(currentBaseState.nameHash== braceIdleState || currentBaseState.nameHash== HangIdleState || currentBaseState.nameHash== ApeHangIdleState)
		{
			switch(getDirection (list)){
			
			//Hoch
			case ClimbDirection.Up:
				// Up on a hold tagged CCHangUp or CCBraceUp, while in brace idle, ends climbing
				// instead of moving; LateUpdate completes the exit.
				if((activeObj.tag == "CCHangUp" || activeObj.tag == "CCBraceUp") && currentBaseState.nameHash== braceIdleState){
					endClimbing = true;
				}else{
					moveDestination= 3;
					inputVector = new Vector3(0,1,0);
				}
				break;
				
			case ClimbDirection.Down:
				moveDestination = 4;
				inputVector = new Vector3(0,-1,0);
				break;
				
				//Seite links
			case ClimbDirection.Left:
				moveDestination = 1;
				inputVector = -(gameObject.transform.right);
				break;
				
				//Seite rechts
			case ClimbDirection.Right:
				moveDestination = 2;
				inputVector = gameObject.transform.right;
				break;
				
				
				
				//nach vorn
			case ClimbDirection.Forward:
				inputVector = gameObject.transform.forward;
				moveDestination = 9;
				break;
				
				//nach hinten
			case ClimbDirection.Back:
				if(activeObj.tag == "CCHangApe")
				{
					// Back on an ape hang turns the character 180 degrees around world Y instead
					// of searching for a hold.
					gameObject.transform.Rotate(new Vector3(0,180,0), Space.World);
				}else{
					inputVector = -(gameObject.transform.forward);
					moveDestination = 10;
				}
				break;
				
				//links hoch
			case ClimbDirection.LeftUp:
				moveDestination= 5;
				inputVector = new Vector3((-(gameObject.transform.right.x)),(-(gameObject.transform.right.y)+1),-(gameObject.transform.right.z));
				break;
			case ClimbDirection.LeftDown:
				moveDestination= 7;
				inputVector = new Vector3(-(gameObject.transform.right.x),-(gameObject.transform.right.y)-1,-(gameObject.transform.right.z));
				break;
			case ClimbDirection.RightUp:
				moveDestination= 6;
				inputVector = new Vector3((gameObject.transform.right.x),(gameObject.transform.right.y)+1,(gameObject.transform.right.z));
				break;
			case ClimbDirection.RightDown:
				moveDestination= 8;
				inputVector = new Vector3((gameObject.transform.right.x),(gameObject.transform.right.y)-1,(gameObject.transform.right.z));
				break;
			case ClimbDirection.Nothing:	
				moveDestination = 0;
				inputVector = Vector3.zero;
				break;
				
				
			}
			// If no hold is accepted, the front entry is removed and the next-ranked direction is
			// tried recursively. This stops when a hold is found or the new front entry maps to
			// Nothing, so the list must not run empty before then.
			if(moveDestination != 0){
				if(SetClosestCC(inputVector)==false)
				{
					list.RemoveAt(0);
					GiveInput(list);
				}
			}
		}
	}
	

	
	public float pointSpeed = 1;
	public float speed = 1;
	public AnimatorStateInfo currentBaseState;
	

	
	/// <summary>
	/// Only arms jump1. The jump happens once SetClosestCC next picks a hold in jump range.
	/// </summary>
	public void Jump(){
		jump1 = true;
	}
	
	/// <summary>
	/// Clears both jump stages, the animator's Jump flag and deactivateJump. Update calls this on
	/// every frame outside the idle states.
	/// </summary>
	public void ResetJump(){
		jump2=false;
		jump1=false;
		animator.SetBool("Jump",false);
		deactivateJump = false;
	}

	public void InputLetGo()
	{
		// Letting go works only from holds tagged CCHangDown or CCBraceDown. If the hold's name is
		// numeric, it indexes Data.aObj, and a non-empty column 13 triggers that index's script
		// action.
		if(activeObj.tag == "CCHangDown" || activeObj.tag == "CCBraceDown")
		{
			Data.ChangeOverallGameState (Data.GameState.Normal);
			Data.Player.GetComponent<CharacterBehavior> ().StopClimbDown(true);
			int index = 0;
			if(int.TryParse(activeObj.name,out index)){

				if(Data.aObj[index,13] != string.Empty){
	
					ScriptInterpreter.SetAction(index);
				}
			}
		}
		else
		{
			print("Hier lass ich besser nicht los..");
		}
	}
	
	//Nächstes CC setzen und abfragen, ob es sich in richtung mit proper u. godown tf am nächsten ist
	bool SetClosestCC(Vector3 dir)
	{
		// getMoving is cleared first, so a failed search never leaves an old step pending.
		getMoving = false;

		// A new target is accepted only while the animator's Moving value is below 0.2 and no lerp
		// is running.
		if(moveValue < 0.2f && moveTimer<0)	//noch nicht angekommen, kein neues zugelassen
		{
			if(ClimbComponents.Count == 0){
				print("Kein Objekt zum Abtasten");
				return false;
			}
			
			ArrayList angleCCs = new ArrayList();
			
			//Ist der Winkel zwischen betrachteter CC und Vector3 dir kleiner als tolaranceAngle, so wird diese in angleCCs aufgenommen
			foreach(GameObject newCC in ClimbComponents ){
				// The current hold is skipped. Every other hold is kept if the angle from
				// activeObj toward it is within toleranceAngle of dir.
				if(newCC != activeObj)
				{
					Vector3 toCandidate = newCC.transform.position- activeObj.transform.position;
					float angle = Vector3.Angle(toCandidate,dir);
					if(angle< toleranceAngle)
					{
						angleCCs.Add(newCC);
					}
				}
				
			}
			// The search starts at jumpDistance, so only holds strictly nearer than that can
			// become tempObj. If none qualifies, distance stays at jumpDistance and the final
			// branch returns false.
			float distance = jumpDistance;
			float candidateDistance;
			if(angleCCs.Count > 0)
			{
				Vector3 admPosition = activeObj.transform.position;
				foreach(GameObject newCC in angleCCs)
				{
					candidateDistance=Vector3.Distance(newCC.transform.position,admPosition);
					if(candidateDistance<distance)	//Abstand kleiner der kleinsten gefundenen?
					{
						distance=candidateDistance;
						tempObj = newCC;	//Noch nicht überprüfte CC
					}
				}
			}
			else
			{
				moveDestination = 0;
				return false;
			}
			
			if(distance < grabDistance)
			{
				//normaler Schritt
				activeObj = tempObj;
				getMoving = true;
				return true;	//Dann weitermachen!
			}
			else if (distance<jumpDistance)
			{
				//Sprung ankündigen
				getJumping =true;
				// In jump range the hold stays in tempObj only. An earlier Jump request turns this
				// announcement into a committed jump.
				if(jump1)
				{
					jump1 = false;
					jump2 = true;
				}
				
				return true;	//Dann weitermachen!
			}else{
				return false;
			}
			
			
		}
		else
		{
			return false;
		}	
	}
	
//	LateUpdate um sicher zu sein, dass Animationen (Movement) schon berechnet sind.
	void LateUpdate()
	{
		// inputVector is cleared every frame, so it carries a direction only from GiveInput to
		// this LateUpdate.
		inputVector = Vector3.zero;
		if(currentBaseState.nameHash== braceIdleState || currentBaseState.nameHash== HangIdleState || currentBaseState.nameHash==  ApeHangIdleState)
		{
			// While a jump is announced but not confirmed, pointWeight eases toward -1 for the
			// left-side codes 1, 5 and 7, toward +1 for the right-side codes 2, 6 and 8, and
			// toward 0 otherwise, at pointSpeed per second. With pointSpeed 1, a swing from 0 to 1
			// takes one second.
			if(getJumping && !jump2)
			{
				print("Point");
				if(moveDestination == 1 ||moveDestination == 5 || moveDestination ==7)
				{
					pointWeight -= pointSpeed * Time.deltaTime;
					if(pointWeight <-1)
					{
						pointWeight = -1;
					}
				}
				else if(moveDestination == 2 ||moveDestination == 6 || moveDestination ==8)
				{
					pointWeight+= pointSpeed * Time.deltaTime;
					if(pointWeight >1)
					{
						pointWeight = 1;
					}
				}
				else
				{
					if(pointWeight>0)
					{
						pointWeight-=pointSpeed*Time.deltaTime;
						if(pointWeight< 0)
						{
							pointWeight = 0;
						}
					}else if(pointWeight<0)
					{
						pointWeight+=pointSpeed*Time.deltaTime;
						if(pointWeight> 0)
						{
							pointWeight = 0;
						}
					}
				}
				
			}else{
				// With no jump announced, the pointing eases back to 0 and is clamped there
				// instead of overshooting.
				if(pointWeight>0)
				{
					pointWeight-=pointSpeed*Time.deltaTime;
					if(pointWeight< 0)
					{
						pointWeight = 0;
					}
				}else if(pointWeight<0)
				{
					pointWeight+=pointSpeed*Time.deltaTime;
					if(pointWeight> 0)
					{
						pointWeight = 0;
					}
				}
			}
			
			animator.SetFloat ("ClimbPoint", pointWeight);
			// A confirmed jump commits tempObj and sends ClimbDirection as moveDestination + 10; a
			// left jump, for example, sends 11.
			if(getJumping && jump2 )	//Wenn Jump gesetzt ist-> Sprungweg!
			{
				activeObj = tempObj;	//Ausgewähltes Climb Objekt wird zum neuen Climb Objekt
				// Climb is 2 for the brace tags, 1 for the hang tags and 3 for ape hang; any other
				// tag throws.
				if(activeObj.tag =="CCBrace" || activeObj.tag =="CCBraceUp" || activeObj.tag =="CCBraceDown"){
					animator.SetInteger ("Climb", 2);
				}else if(activeObj.tag =="CCHang" || activeObj.tag =="CCHangUp" || activeObj.tag =="CCHangDown"){
					animator.SetInteger ("Climb", 1);
				}else if(activeObj.tag =="CCHangApe"){
					animator.SetInteger ("Climb", 3);
				}else{
					print("Fehler "+activeObj.name);
					throw new System.Exception("Der Kletterpunkt "+activeObj.name+" hat keine Definition seiner Greifart. Weise den Tag 'CCNormal' oder 'CCHang' zu!");
				}
				animator.SetBool ("Jump", true);
				animator.SetInteger ("ClimbDirection", moveDestination+10);
				// Picks a random clip other than the last one when more than one exists; lastSound
				// starts at 0. With no clips, Range(0,0) returns 0 and the length check skips
				// playback.
				int newSound = Random.Range (0, jumpSounds.Length);
				while (newSound == lastSound && jumpSounds.Length > 1) {
					newSound = Random.Range (0, jumpSounds.Length);
				}
				if (newSound < jumpSounds.Length) {
					Data.SoundM.Start2DSound (jumpSounds [newSound]);
					lastSound = newSound;
				}
				
				// Starts the lerp toward the hold's position plus OffsetHorizontal along its
				// forward axis, OffsetDeep along its right axis and OffsetVertical along its up
				// axis.
				moveTimer=1;	//Timer setzen
				startPosition = Data.Player.transform.position;	//StartPosition
				targetPosition =activeObj.transform.position+ OffsetHorizontal*activeObj.transform.forward +OffsetDeep*activeObj.transform.right+ OffsetVertical*activeObj.transform.up;	//einrechnung der PositionOffsets
				startRotation= Data.Player.transform.rotation;	//Rotation speichern
				getJumping = false;		// kein getJumping mehr!
				resetToIdle2 = true;	//Zurück in die Idle-Animation
				moveDestination=0;	//kein moveDestination mehr
				
			}else if(getMoving){	//Normale Bewegung zu einem CC
				// A normal step sends the plain code, such as 1 for left. It uses the same
				// tag-based Climb value and lerp setup as a jump, but without the Jump flag or a
				// sound.
				animator.SetInteger("ClimbDirection",moveDestination);
				if(activeObj.tag =="CCBrace" || activeObj.tag =="CCBraceUp" || activeObj.tag =="CCBraceDown"){
					animator.SetInteger ("Climb", 2);
				}else if(activeObj.tag =="CCHang" || activeObj.tag =="CCHangUp" || activeObj.tag =="CCHangDown"){
					animator.SetInteger ("Climb", 1);
				}else if(activeObj.tag =="CCHangApe"){
					animator.SetInteger ("Climb", 3);
				}else{
					print("Fehler "+activeObj.name);
					throw new System.Exception("Der Kletterpunkt "+activeObj.name+" hat keine Definition seiner Greifart. Weise den Tag 'CCNormal' oder 'CCHang' zu!");
				}
				moveTimer=1;
				startPosition = Data.Player.transform.position;
				targetPosition =activeObj.transform.position+ OffsetHorizontal*activeObj.transform.forward +OffsetDeep*activeObj.transform.right+ OffsetVertical*activeObj.transform.up;
				startRotation= Data.Player.transform.rotation;
				getMoving = false;
				resetToIdle2 = true;
				moveDestination=0;
				
			}
			if(endClimbing)
			{
				// The exit completes only in brace or hang idle, not in ape hang. The hold's name
				// must parse as an int, because int.Parse throws otherwise, and the component then
				// disables itself.
				if(currentBaseState.nameHash== braceIdleState || currentBaseState.nameHash== HangIdleState)
				{
					ScriptInterpreter.SetAction(int.Parse(activeObj.name));
					animator.SetInteger ("Climb", 0);
					enabled = false;
				}
			}
			if(endClimbing)
			{
				// Held at 0 on every frame while endClimbing is set, including frames spent
				// waiting for a suitable idle state.
				animator.SetInteger ("ClimbDirection", 0);
			}

			// A jump announcement lasts for one LateUpdate. SetClosestCC must renew it before the
			// next one for the pointing and the jump to continue.
			getJumping = false;
		}
		else
		{
			// Outside the idle states, a pending Jump request is discarded.
			jump1= false;
		}
		
	}
	
	/// <summary>
	/// A side of 0 means the left hand and any other value the right. A ClimbObject's explicit
	/// points take priority. Otherwise both hands share the up and right offsets and are spread
	/// along the hold's forward axis by automaticHandPointOffset.z, with the left hand toward
	/// -forward.
	/// </summary>
	public Vector3 GetHandPoint(int side)
	{
		if(activeObj.GetComponent<ClimbObject>())
		{
			if(side == 0)
			{
				return activeObj.GetComponent<ClimbObject>().left.transform.position;
			}
			else {
				return activeObj.GetComponent<ClimbObject>().right.transform.position;
			}
		}	//In ClimbObjects sind returnpunkte der Hände festgelegt. Das hier ist die einfache version. Könnte später entfernt werden, wenn das per Hand geregelt werden soll.
		else {
			if(side == 0)	//Linke Hand
			{
				return activeObj.transform.position + (activeObj.transform.up * automaticHandPointOffset.y) - (activeObj.transform.forward * automaticHandPointOffset.z) + (activeObj.transform.right * automaticHandPointOffset.x);
			}
			else { //rechte Hand
				return activeObj.transform.position + (activeObj.transform.up * automaticHandPointOffset.y) + (activeObj.transform.forward * automaticHandPointOffset.z) + (activeObj.transform.right * automaticHandPointOffset.x);
			}
		}
	}
	
	/// <summary>
	/// Attaches to a hold directly, without the search. With withAni the player is lerped there
	/// through Update; otherwise it is snapped. In both cases the hand targets point at the new
	/// hold at once.
	/// </summary>
	public void GrabStone(GameObject newStone, bool withAni)
	{
		activeObj = newStone;
		if(withAni)
		{
			// With animation the lerp starts towards the new stone.
			moveTimer=1;
			startPosition = Data.Player.transform.position;
			targetPosition =activeObj.transform.position+ OffsetHorizontal*activeObj.transform.forward +OffsetDeep*activeObj.transform.right+ OffsetVertical*activeObj.transform.up;
			startRotation= Data.Player.transform.rotation;
		}
		else 
		{
			Data.Player.transform.position = activeObj.transform.position+ OffsetHorizontal*activeObj.transform.forward +OffsetDeep*activeObj.transform.right+ OffsetVertical*activeObj.transform.up;
			Data.Player.transform.rotation = Quaternion.Euler(activeObj.transform.eulerAngles+RotationOffset);
		}
		leftHandTarget = GetHandPoint(0);
		rightHandTarget = GetHandPoint(1);
	}
	
	
	
	public void checkForOffset()
	{
		// Moves this object rather than Data.Player, using the same offset formula as the lerp
		// targets.
		gameObject.transform.position = activeObj.transform.position+ OffsetHorizontal*activeObj.transform.forward +OffsetDeep*activeObj.transform.right+ OffsetVertical*activeObj.transform.up;	
		gameObject.transform.eulerAngles = activeObj.transform.eulerAngles + RotationOffset;
	}
	
	/// <summary>
	/// Adds the components without normalizing, so the result is a unit rotation only once the
	/// caller normalizes it.
	/// </summary>
	public Quaternion AddQuaternion(Quaternion q1, Quaternion q2)
	{
		return new Quaternion(q1.x+q2.x,q1.y+q2.y,q1.z+q2.z,q1.w+q2.w);
	}
	
	/// <summary>
	/// Restores the character's collider height, hides the climb collider and disables this
	/// component. It also clears endClimbing, so a later enable does not exit at once.
	/// </summary>
	public void Deactivate()
	{
		Data.Player.GetComponent<CharacterBehavior> ().ResumeColliderHeight ();
		ClimpComponentCollider.SetActive(false);
		endClimbing = false;
		enabled = false;
	}
	
	//MIT HANDPUNKTEN	
		public Vector3 leftHandTarget = new Vector3();
		public Vector3 rightHandTarget = new Vector3();
		public float animatorHandLeft;
		public float animatorHandRight;
		public float leftWeight;
		public float rightWeight;
		public Vector3 handOffset;
		public Vector3 handOffsetRelative;
		/// <summary>
		/// Used by GetHandPoint for holds without a ClimbObject, applied along the hold's own axes.
		/// </summary>
		public Vector3 automaticHandPointOffset;
		/// <summary>
		/// The blend value sent to the animator as ClimbPoint; LateUpdate keeps it between -1 and
		/// 1.
		/// </summary>
		public float pointWeight;
		
		/// <summary>
		/// The animator curves LeftHandIKWeight and RightHandIKWeight drive the IK weights. Values
		/// under 0.05 are forced to 0 and values of 0.95 or more to 1, so 0.5 stays 0.5 and 0.97
		/// becomes 1. A fully released hand also retargets to the current hold, and handOffset is
		/// added in world space to both targets.
		/// </summary>
		void OnAnimatorIK()
		{
			if(animator){

					animatorHandLeft = animator.GetFloat("LeftHandIKWeight");
					animatorHandRight =  animator.GetFloat("RightHandIKWeight");
					
					if(animatorHandLeft <0.95f){
						leftWeight= animatorHandLeft;
					}else{
						leftWeight= 1;
					}
					if(animatorHandLeft<0.05f){
						leftWeight = 0;
						leftHandTarget = GetHandPoint(0);
					}
					
					
					if(animatorHandRight<0.95f){
						rightWeight = animatorHandRight;
					}else{
						rightWeight = 1;
					}
					if(animatorHandRight<0.05f){
						rightWeight = 0;
						rightHandTarget = GetHandPoint(1);
					}
					animator.SetIKPositionWeight (AvatarIKGoal.LeftHand, leftWeight);
					animator.SetIKRotationWeight (AvatarIKGoal.LeftHand, leftWeight);
					animator.SetIKPositionWeight (AvatarIKGoal.RightHand, rightWeight);
					animator.SetIKRotationWeight (AvatarIKGoal.RightHand, rightWeight);
					
					animator.SetIKPosition(AvatarIKGoal.RightHand,rightHandTarget+handOffset);
					animator.SetIKPosition(AvatarIKGoal.LeftHand,leftHandTarget+handOffset);
			}	
		}
	
}
