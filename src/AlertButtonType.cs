/// <summary>
/// Names the button sets an alert can offer; OK_CANCEL takes the value 1.
/// </summary>
public enum AlertButtonType
{
	OK = 0,
	OK_CANCEL
}
