/// <summary>
/// Member order fixes the numeric values the comments list.
/// </summary>
public enum eProgressDirection
	{
	Horizontal_LeftToRight, //从左往右是0
	Horizontal_RightToLeft, //从右往左是1
	Vertical_TopToBottom, //从上往下是2
	Vertical_BottomToTop //从下往上是3
	}
