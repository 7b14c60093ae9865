/*
 * Moves a tutorial pointer through a list of scene objects chosen by the saved game level of the
 * current slot. Begin rebuilds the list and resets the step. Each Next parents the pointer to the
 * next object and puts that object on layer 29, returning the previous one to layer 8. When the
 * list is used up or empty, the pointer is moved far off to the side.
 */
using UnityEngine;
using System.Collections.Generic;
public class UI_Prompt_l : MonoBehaviour
{
    private int level;
    private int current_step;
    private List<GameObject> Level_obj = new List<GameObject>();
    private bool canNext;
    private GameObject preGameObject;
    private SlotManage sm;
    public void Begin()
    {
        sm=new SlotManage ();
		int slotId = sm.GetSlotId ();
		level = PlayerPrefs.GetInt("slot"+slotId+"game_level");
		Debug.Log ("level"+level);
        current_step = 0;

        Level_obj.Clear();

        switch (level)
        {
            case 1:
                Level_obj.Add(GameObject.Find("Button - Hero"));
                canNext = true;
                // Level 1 points at its first object at once, while levels 2 and 3 wait for the
                // first Next call.
                Next();
                break;
            case 2:
                Level_obj.Add(GameObject.Find("Progress Bar-Skill1"));
                Level_obj.Add(GameObject.Find("Button - Barrack"));
                canNext = true;
                break;
            case 3:
                Level_obj.Add(GameObject.Find("Ally1"));
                Level_obj.Add(GameObject.Find("Button - Hero"));
                canNext = true;
                break;
        }
    }

    private void Move(int step)
    {
        transform.parent = Level_obj[step].transform;
        Level_obj[step].layer = 29;
        preGameObject = Level_obj[step];
        transform.localPosition = new Vector3(0, 0, -1);
        current_step = step + 1; ;
    }

    public void Next_Order(int step)
    {
        if (preGameObject)
        {
            preGameObject.layer = 8;
        }
        if (canNext && step < Level_obj.Count)
        {
            Move(step);
        }
        else
        {
            transform.position = new Vector3(2000, 0, 0);
        }
    }

    public void Next()
    {
        Next_Order(current_step);
    }
}
