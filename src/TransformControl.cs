using UnityEngine;

/// <summary>
/// Loads a scene and remembers which menu screen the Menu scene opens next.
/// </summary>
public class TransformControl
{
	static TransformControl instance;
	GotoType menuType;

	private TransformControl(){}
	public static TransformControl Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new TransformControl();
			}
			return instance;
		}
	}

	public void TransformScene(GotoType type, string scene)
	{
		menuType = type;
		// A battle ends frozen (Win and Fail set timeScale to 0), so time runs again in the next scene.
		Time.timeScale = 1f;
		Application.LoadLevel(scene);
	}

	public GotoType GetMenuType()
	{
		return menuType;
	}
}
