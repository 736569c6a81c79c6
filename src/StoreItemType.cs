/// <summary>
/// The four kinds of item the store deals in.
/// </summary>
public enum StoreItemType
{
	BaoXiang,
	CiTie,
	HongJinBi,
	XueLiang
}
