/// <summary>
/// A button laid out by screen fractions, once; texts beside it take it as their reference.
/// </summary>
public class GUI_SaP_ObjRelative : GUI_ScaleAndPosition
{
	public bool adjusted;

	public override void AdjustGUI()
	{
		base.AdjustGUI();
		adjusted = true;
	}
}
