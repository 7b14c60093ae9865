/// <summary>
/// Three level kinds, numbered 0 to 2 in the order listed.
/// </summary>
public enum Level_Type {
	DestroyBase,
	KillBoss,
	SaveAlly
}
