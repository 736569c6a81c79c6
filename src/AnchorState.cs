/// <summary>
/// Names an anchor position: None, the four corners, or the top middle.
/// </summary>
public enum AnchorState
{
	None,
	LeftTop,
	RightTop,
	LeftBottom,
	RightBottom,
	MiddleTop
}
