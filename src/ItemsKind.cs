/// <summary>
/// Six item kinds, numbered 0 to 5 in the order listed.
/// </summary>
public enum ItemsKind {
	gold,
	gem,
	gold_stone,
	iron_stone,
	silver_stone,
	hero_piece
}
