/// <summary>
/// An off/on switch, with OFF fixed at 0 and ON at 1.
/// </summary>
public enum STATES
{
	OFF = 0,
	ON = 1
}
