/// <summary>
/// A coin is in one of two states: Normal or Eating.
/// </summary>
public enum CoinState
{
	Normal,
	Eating
}
