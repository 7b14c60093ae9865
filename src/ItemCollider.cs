/*
 * A pickup on the map: Collect reports its item to the object named Level_logic and then removes
 * the pickup.
 */
using UnityEngine;


public class ItemCollider : MonoBehaviour {
	public Item item;

	public void SetItem(Item item){
		// The new item takes over the icon this collider already had, so the item field must
		// already be set.
		Texture tmpTexture = this.item.Icon;
		this.item = item;
		this.item.Icon = tmpTexture;
	}
	public void Collect () {
		Level_logic levelLogic = GameObject.Find("Level_logic").GetComponent<Level_logic>();
		levelLogic.CollectItem(item);
		Destroy (gameObject);
	}
}
