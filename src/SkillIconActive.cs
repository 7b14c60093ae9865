/// <summary>
/// Holds one shared skills array; the first Instance read creates it, and the private constructor
/// blocks outside construction.
/// </summary>
public class SkillIconActive
{
	static SkillIconActive instance;
	public Skill[] skills;
	private SkillIconActive(){}
	public static SkillIconActive Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new SkillIconActive();
			}
			return instance;
		}
	}
}
