using UnityEngine;

/// <summary>
/// The video player of the video scenes; DummyInputManagerVideo holds a reference to it.
/// </summary>
public class VideoManager_OBDAVIA : MonoBehaviour
{
}
