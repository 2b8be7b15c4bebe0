/*
 * Declares enums for frame-rate severity levels and the counter's operating mode, both stored as
 * bytes.
 */
namespace CodeStage.AdvancedFPSCounter
{
	public enum FPSLevel : byte
	{
		Normal,
		Warning,
		Critical
	}

	public enum OperationMode : byte
	{
		Disabled,
		Background,
		Normal
	}
}
