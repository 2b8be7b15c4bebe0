/// <summary>
/// Declares enums for UV animation direction, play mode and play state.
/// </summary>
public enum UVT_PlayDirection
{
	forward,
	backward
}

public enum UVT_PlayMode
{
	Once,
	Loop,
	PingPong,
	Random
}

public enum UVT_PlayState
{
	Playing,
	Paused
}
