/*
 * A scripted trigger on cursor layer 11 whose GameObject name is the interpreter action id. On
 * enter it may disable itself and disable or destroy the entering object. Only when Data.gameState
 * equals activeInGameState does it run the action, optionally first stopping the player's walk,
 * resetting input and clearing queued orders. On exit it always runs the action with argument 11.
 */
using UnityEngine;

[AddComponentMenu("Normal/Trigger/ScriptTrigger")]
public class Trigger : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        //für Cursor
        gameObject.layer = 11;
        //Dem collider trigger zuweisen
        GetComponent<Collider>().isTrigger = true;
    }

    // Update is called once per frame
    void Update ()
    {

    }

    public bool destroyObjAfterHit;
    public bool disableColliderAfterHit;
    public bool clearOrdersOnHit;

    public bool disableAfterHit = true;

    public Data.GameState activeInGameState = Data.GameState.Normal;

    void OnTriggerEnter(Collider coll)
    {
        print("TriggerEnter " + gameObject.name + " - " + coll.name + " - " + coll.gameObject.transform.position);

        // These side effects happen even when the game-state check below fails, so a hit in the
        // wrong state still uses up the trigger.
        if (disableAfterHit)
        {
            GetComponent<Collider>().enabled = false;
            ScriptInterpreter.Set(gameObject.name + ",false)");
        }

        if (disableColliderAfterHit)
        {
            coll.gameObject.GetComponent<Collider>().enabled = false;
        }

        if (destroyObjAfterHit)
        {
            Destroy(coll.gameObject);
        }

        if (Data.gameState == activeInGameState)
        {
            if (!clearOrdersOnHit)
            {
                ScriptInterpreter.SetAction(int.Parse(gameObject.name), false);
            }

            else
            {
                if (Data.Player)
                {
                    Data.Player.GetComponent<CharacterBehavior_v2>().StopWalk();
                }

                Data.inputInterpreter.Reset();
                ScriptInterpreter.ClearOrders();
                ScriptInterpreter.SetAction(int.Parse(gameObject.name), false);
            }
        }
    }

    void OnTriggerExit(Collider coll)
    {
        ScriptInterpreter.SetAction(int.Parse(gameObject.name), 11, true);
    }
}
