/// <summary>
/// Declares no members, so no value of this enum has a name.
/// </summary>
public enum CastType {
}
