/// <summary>
/// Six destinations, numbered 0 to 5 in the order listed.
/// </summary>
public enum GotoType {
	main,
	shop,
	barrack,
	hero,
	nextSet,
	nextLevel
}
