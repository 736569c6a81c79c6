/// <summary>
/// Two states a button can be in: Normal or TouchIn.
/// </summary>
public enum ButtonState
{
	Normal,
	TouchIn
}
