/*
 * An empty MonoBehaviour with no fields and no per-frame behaviour.
 */
using UnityEngine;

public class ClickProjector : MonoBehaviour {

}
