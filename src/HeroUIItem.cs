using UnityEngine;

/// <summary>
/// A hero card in the hero picker; its button sends OnClickHero.
/// </summary>
public class HeroUIItem : MonoBehaviour
{
	public int id;

	public UITexture icon;
	public UILabel name;
	public UIControl manager;

	public void OnClickHero()
	{
		manager.StartCoroutine(manager.SelectHero(icon, id));
	}
}
