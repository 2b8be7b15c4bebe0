using UnityEngine;


// InteractionBehavior ist für einfache Interaktionen gedacht die man nicht unbedingt ausbauen müsste
// (wird komplizierter sobald mann während der Interaction bewegen und aufhören muss)
// Stand: 17.07.17
public class InteractionBehavior : MonoBehaviour{

    /// <summary>
    /// Drives an interaction from its start through the return to idle, one step per frame, using
    /// the interactionState stored on this character.
    /// </summary>
    public CharacterBehavior_v2 cBehav;

	public IndependentSInterpreter scriptInterpreter;
	public bool resetInterpreter;

	public State state;
	public enum State
	{
		InActive,
		InInteraction,
	}

    public AnimatorStateInfo currentBaseState;
    static int idleState = Animator.StringToHash("BasicMovement.Idle_Simple");
    static int idleStateSneak = Animator.StringToHash("BasicMovement.SneakIdle");

    private float moveValue;

    // Update for changes in Behavior
    public void Update()
    {
        // Get CurrentState and Moving-Value
        currentBaseState = this.cBehav.animator.GetCurrentAnimatorStateInfo(0);
        // Read each frame; a value below 0.5 is taken below as the interaction motion having
        // ended.
        moveValue = this.cBehav.animator.GetFloat("Moving");

        // Wenn man sich im normalen Idlestate von einem Movement zurückbewegt, dann hat man den vorhandenmode noch im 
        // Interactionmode der von einem "Can Interact" Event erstellt wird.
        if (currentBaseState.nameHash == idleState || currentBaseState.nameHash == idleStateSneak)
        {
            // ToIdle is set by PlayInteraction; once the animator is seen in an idle state it
            // becomes Start, so an idle frame before the animation begins does not count as its
            // end.
            if (cBehav.interactionState == CharacterBehaviorEnums.interactState.ToIdle)
            {
                cBehav.interactionState = CharacterBehaviorEnums.interactState.Start;
            }
        }

        // The character left idle after the interaction was started, so the Interaction parameter
        // is cleared and the state moves to Interaction.
        if (currentBaseState.nameHash != idleState && currentBaseState.nameHash != idleStateSneak )
        {
			if(cBehav.interactionState == CharacterBehaviorEnums.interactState.Start)
			{
				
				// Interaction bei Start auf Null stellen
				cBehav.animator.SetInteger("Interaction", 0);
				cBehav.interactionState = CharacterBehaviorEnums.interactState.Interaction;
			}
			
        }
		//Wenn die Bewegung unter 0.5 liegt und InAction dann Interpreter freigeben und Reset setzen
        if(moveValue < 0.5f && cBehav.interactionState == CharacterBehaviorEnums.interactState.Interaction)
        {
			// Only a waiting caller is released: with no interpreter given, the global
			// ScriptInterpreter flag is set, otherwise the given interpreter resumes.
			if(resetInterpreter)
			{
				if(scriptInterpreter == null)
				{
					print("ResetInterpreter");
					ScriptInterpreter.interpreterWorkAnimation = true;
				}
				else
				{
					scriptInterpreter.interpreterWork = true;
				}
			}
            // Cleared here so the release happens at most once per interaction.
            resetInterpreter = false;

			cBehav.interactionState = CharacterBehaviorEnums.interactState.Reset;
        }
		
		//Wenn wir wieder im Idle State sind dann CharacterState auf Idle stellen
        if (currentBaseState.nameHash == idleState || currentBaseState.nameHash == idleStateSneak)
        {

            // Only Interaction or Reset are ended here, so a freshly started interaction in ToIdle
            // or Start is never cancelled by the idle check.
            if (cBehav.interactionState == CharacterBehaviorEnums.interactState.Interaction || cBehav.interactionState == CharacterBehaviorEnums.interactState.Reset)
            {
                cBehav.interactionState = CharacterBehaviorEnums.interactState.Nothing;
                cBehav.animator.SetInteger("Interaction", 0);
                cBehav.animator.SetFloat("Interaction2", 0);
                cBehav.State = CharacterBehaviorEnums.Movements.Idle;
                // A cutscene started by text is left to its own script; any other cutscene returns
                // to the overall game state.
                if (!ScriptInterpreter.cutsceneIsFromText && Data.gameState == Data.GameState.Cutscene)
                {
                    Data.ChangeGameState(Data.overallGameState);
                }
				
				ScriptInterpreter.cutsceneIsFromAnimation = false;
            }
        }

    }

    // Entry Point für andere Skripts
	// Bedeutung interactionType = 0 Interaction, Bedeutung interactionType = 1 ChatLoop
    public void PlayInteraction(int interactionType, float interactionNumber, bool wait)
    {
        // Bewegung stoppen
        this.cBehav.StopMovement();
		// The state is set before the animator parameters, between the two StopMovement calls, so
		// movement is stopped both before and after.
		this.cBehav.State = CharacterBehaviorEnums.Movements.Interaction;

        // Speichere Animationsinformationen im Animator 
		this.cBehav.animator.SetFloat("Interaction2", interactionNumber);
        this.cBehav.animator.SetInteger("Interaction", interactionType);

		// sicherstellen noch mal Position einfriert
        this.cBehav.StopMovement();

		resetInterpreter = wait;
		// Null sends the later release to the global ScriptInterpreter flag rather than to an
		// instance.
		scriptInterpreter = null;
		
		// Zeige dass man jetzt die Interaktion eingeschaltet hat
		this.state = State.InInteraction;
        this.enabled = true;
        cBehav.interactionState = CharacterBehaviorEnums.interactState.ToIdle;

    }

	/// <summary>
	/// Same as above, but when wait is true the given interpreter is the one resumed.
	/// </summary>
	public void PlayInteraction(int interactionType, float interactionNumber,bool wait, IndependentSInterpreter interpreter)
    {
        this.cBehav.StopMovement();

		this.cBehav.State = CharacterBehaviorEnums.Movements.Interaction;
		
		this.cBehav.animator.SetFloat("Interaction2", interactionNumber);
        this.cBehav.animator.SetInteger("Interaction", interactionType);

		resetInterpreter = wait;
		scriptInterpreter = interpreter;

		this.state = State.InInteraction;
        this.enabled = true;
        cBehav.interactionState = CharacterBehaviorEnums.interactState.ToIdle;

    }

    /// <summary>
    /// Sets only the animator parameter and never touches interactionState, so nothing here leads
    /// Update to release any interpreter.
    /// </summary>
    public void PlayInteraction(int interactionType)
    {
        
        this.cBehav.animator.SetInteger("Interaction", interactionType);

        this.state = State.InInteraction;
        this.enabled = true;

    }

}
