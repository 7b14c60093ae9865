/*
 * Holds public references to an ally upgrade view's labels, movie and lock windows, info object
 * and upgrade button; it defines no methods.
 */
using UnityEngine;

public class AllyUpgrade : MonoBehaviour
{
	public UILabel name;
	public UILabel description;
	public UILabel unlock_desc;
	public GameObject movie_window;
	public GameObject lock_window;
	public MobileMovieTexture mobileMovie;
	public UILabel current1;
	public UILabel current2;
	public UILabel next1;
	public UILabel next2;
	public GameObject info;
	public UIButton upgradeBtn;
}
