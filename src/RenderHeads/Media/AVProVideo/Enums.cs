/*
 * Declares enums for alpha packing layouts, the Android video back end (numbered from 1) and error
 * codes spaced in hundreds.
 */
namespace RenderHeads.Media.AVProVideo
{
	public enum AlphaPacking
	{
		None,
		TopBottom,
		LeftRight
	}

	public static class Android
	{
		public enum VideoApi
		{
			MediaPlayer = 1,
			ExoPlayer = 2
		}
	}

	public enum ErrorCode
	{
		None = 0,
		LoadFailed = 100,
		DecodeFailed = 200
	}
}
