/// <summary>
/// The hero chosen in the menu, read by the battle when it starts.
/// </summary>
public class HeroData_Global {
	public static Hero hero;
}
