/*
 * Drives the in-game guide for early levels. Begin, run as a coroutine, reads the slot's game
 * level and previous level, and starts stepping only for game levels 2 to 4 with preLevel below 4
 * and canNext already set. Each Next highlights the next object of the chosen myLevel entry by
 * moving it and the mask onto layer 29, the layer the event mask then admits, and parenting the
 * pointer to it. After the last object, Next moves the pointer away and restores layer 8 and the
 * event mask.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MyLevel
{
    public GameObject[] obj;
}

public class UI_prompt : MonoBehaviour
{
	public UICamera camera;
    public MyLevel[] myLevel;

    private Level_logic ll;
    private int level;
    private int step;
    private GameObject preObj;
    public bool canNext;
    public int preLevel;
    public GameObject mask;
	private int slotId;
	private SlotManage sm;
    public IEnumerator Begin()
    {
		yield return 0;
		if(camera==null){
			camera=GameObject.Find("Camera").GetComponent<UICamera>();
		}
		sm=new SlotManage();
		slotId=sm.GetSlotId();
		level=PlayerPrefs.GetInt("slot"+slotId+"game_level");
        preLevel = PlayerPrefs.GetInt("slot"+slotId+"game_prelevel");
        ll = GameObject.Find("Level_logic").GetComponent<Level_logic>();

        if (level <= 4 && level > 1 && preLevel < 4 && canNext)
        {
			Debug.Log(level);
            // myLevel is indexed by game level minus 2; for example, game level 3 uses myLevel[1].
            level -= 2;
            step = 0;
			camera.eventReceiverMask = 536870912; //set 1 << 29
            Next();
        }
        else
        {
            // Without the guide, level stays a game level, which Next must not use as an index.
            canNext = false;
        }
    }	


    void Move()
    {
        if(preObj!=null)
        {
            preObj.layer = 8;
        }
        GameObject go = preObj = myLevel[level].obj[step];
        Debug.Log("level:" + level + ",setp:" + step);
        go.layer = 29;
        mask.layer = 29;
        transform.parent = go.transform;
        transform.localPosition = new Vector3(0, 0, -3);
        step++;
    }   

    public void Next()
    {
        if (!canNext || level > 4 || preLevel > 4)
        {
            return;
        }

        if (step < myLevel[level].obj.Length)
        {            
            Move();
        }
        else
        {
            transform.localPosition = new Vector3(2000, 0, 0);
            //新手指引结束把EventReceiver的值改为 1 << 8
			camera.eventReceiverMask = 256;
            preObj.layer = 8;
            mask.layer = 8;
        }
    }





}
