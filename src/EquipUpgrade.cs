/*
 * Groups public UnityEngine references to an upgrade button, two textures, several labels and a
 * set of icon, box and animation objects, so that they can be assigned in the Unity inspector and
 * reached through one component. The class runs no code, so every field stays null until it is
 * assigned.
 */
using UnityEngine;

/// <summary>
/// Holds widget references only and has no behaviour of its own.
/// </summary>
public class EquipUpgrade : MonoBehaviour
{
	public GameObject btn_upgrade;
	public UITexture c_icon;
	public UITexture n_icon;
	public UILabel c_value;
	public UILabel n_value;
	public UILabel money;
	public GameObject icon_iron;
	public GameObject icon_iron_2;
	public GameObject icon_silver;
	public GameObject icon_silver_2;
	public GameObject icon_gold;
	public GameObject icon_gold_2;
	public UILabel stone_num;
	public UILabel stone_num_2;
	public GameObject stone_box_2;
	public GameObject c_icon_attack;
	public GameObject c_icon_defence;
	public GameObject c_icon_health;
	public GameObject n_icon_attack;
	public GameObject n_icon_defence;
	public GameObject n_icon_health;
	public GameObject anim_object;
	public GameObject next_level;
}
