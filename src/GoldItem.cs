/*
 * Shop entry that hands its PurchasableItem to the UIControl found on the scene's UI root when its
 * purchase action fires.
 */
using UnityEngine;

public class GoldItem :MonoBehaviour
{

	public PurchasableItem item;
	public UITexture icon;
	public UILabel price;
	public  UILabel title;
	UIControl uiControl;
	// Use this for initialization
	void Start () 
	{
		uiControl=GameObject.Find("UI Root (2D)").GetComponent<UIControl>();
	}

	public void PurchaseItem()
	{
		uiControl.Purchase(item);
	}


}
