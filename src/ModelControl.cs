/*
 * Shows one prebuilt GameObject per equipment slot of a hero model, chosen by levels saved in
 * PlayerPrefs under keys built from the save slot and heroId. Outside the Menu scene, Start reads
 * the slot id and calls LoadCurrentEquip, and the Equip methods can also be called directly. Each
 * Equip method deactivates the previously equipped object, activates the new one and records it in
 * the matching equiped field. Armor levels are bucketed by LevelToIndex, while weapon levels index
 * their arrays directly.
 */
using UnityEngine;

public class ModelControl : MonoBehaviour
{
    public int heroId;

    public GameObject[] bodies;
    public GameObject[] heads;
    public GameObject[] hands;
    public GameObject[] legs;

    public GameObject[] primaryWeapons;
    public GameObject[] secondWeapons;

    public GameObject equipedBody;
    public GameObject equipedHead;
    public GameObject equipedHand;
    public GameObject equipedLeg;
    public GameObject equipedPrimaryWeapon;
    public GameObject equipedSecondWeapon;

    public bool suitWeapon;
    public bool secondWeapon;

    private int slotId;
    private SlotManage sm;
    // Use this for initialization
    void Start()
    {
        // In the Menu scene nothing is equipped automatically and slotId keeps its default of 0.
        if (Application.loadedLevelName!="Menu")
        {
            sm = new SlotManage();
            slotId = sm.GetSlotId();
            LoadCurrentEquip();
        }
    }
    public void LoadCurrentEquip()
    {
        // Armor ids 0 to 3 map to head, body, hand and leg in EquipArmor.
        for (int i = 0; i < 4; i++)
        {
            int level = GetArmorLevel(i);
            EquipArmor(i, level);
        }

        EquipPrimaryWeapon(GetPrimaryLevel());

        // With suitWeapon set, EquipPrimaryWeapon has already equipped the second weapon at the
        // primary level, and this call then replaces it with the saved second-weapon level.
        if (secondWeapon)
        {
            EquipSecondWeapon(GetSecondLevel());
        }
    }
    public int GetArmorLevel(int id)
    {
		// A missing key reads as 0, which LevelToIndex turns into index 0.
		int level=PlayerPrefs.GetInt("slot"+slotId+"Hero" + heroId + "Armor" + id + "_Level");
        return level;
    }
    public int GetPrimaryLevel()
    {
		int level=PlayerPrefs.GetInt("slot"+slotId+"Hero" + heroId + "PrimaryWeapon_Level");
        // An unsaved weapon level reads as 0 and is raised to 1, so the default weapon is element
        // 1, not element 0.
        return level == 0 ? 1 : level;

    }
    public int GetSecondLevel()
    {
		int level=PlayerPrefs.GetInt ("slot" + slotId + "Hero" + heroId + "SecondWeapon_Level");
		Debug.Log("xxxxxxxxxxxxxxxxxxxxxxxx slot id:"+slotId+",hero id:"+heroId+",sw level:"+level);
		return level == 0 ? 1 : level;


    }

    /// <summary>
    /// Buckets a level into an index: 1-2 give 1, 3-4 give 2, 5 gives 3, and anything else,
    /// including 0, negatives and values above 5, gives 0. Example: level 4 selects index 2.
    /// </summary>
    private int LevelToIndex(int level)
    {
        int index = 0;
        if (level > 0 && level <= 2)
        {
            index = 1;
        }
        else if (level > 2 && level <= 4)
        {
            index = 2;
        }
        else if (level == 5)
        {
            index = 3;
        }
        return index;
    }

    public void EquipArmor(int armorId, int level)
    {
        switch (armorId)
        {
            case 0://head
                EquipHead(level);
                break;
            case 1://body   
                EquipBody(level);
                break;
            case 2://hand 
                EquipHand(level);
                break;
            case 3://leg
                EquipLeg(level);
                break;
        }
    }

    public void EquipPrimaryWeapon(int level)
    {
        // On the first call nothing is recorded as equipped, so every weapon in the array is
        // hidden to clear whatever the scene had active. Null entries are skipped.
        if (equipedPrimaryWeapon != null)
        {
            equipedPrimaryWeapon.SetActive(false);
        }
        else
        {
            foreach (GameObject obj in primaryWeapons)
            {
                if (obj)
                {
                    obj.SetActive(false);
                }
            }
        }

        // The level indexes the array directly, without LevelToIndex, so primaryWeapons must be
        // longer than the highest level.
        equipedPrimaryWeapon = primaryWeapons[level];
        equipedPrimaryWeapon.SetActive(true);
        // suitWeapon keeps the second weapon at the same level as the primary.
        if (suitWeapon)
        {
            EquipSecondWeapon(level);
        }
    }

    public void EquipSecondWeapon(int level)
    {
        if (equipedSecondWeapon != null)
        {
            equipedSecondWeapon.SetActive(false);
        }
        else
        {
            foreach (GameObject obj in secondWeapons)
            {
                if (obj)
                {
                    obj.SetActive(false);
                }
            }
        }
        equipedSecondWeapon = secondWeapons[level];
        equipedSecondWeapon.SetActive(true);
		Debug.Log ("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxseconed weapon level:"+level+",name:"+equipedSecondWeapon.name);
    }

    public void EquipBody(int level)
    {
        // Unlike weapons, armor does not hide the whole array on first equip. Only the recorded
        // equipedBody is deactivated, so an object preset in that field decides what gets hidden.
        int index = LevelToIndex(level);
        if (equipedBody != null)
        {
            equipedBody.SetActive(false);
        }
        equipedBody = bodies[index];
        equipedBody.SetActive(true);
    }

    public void EquipHead(int level)
    {
        int index = LevelToIndex(level);
        if (equipedHead != null)
        {
            equipedHead.SetActive(false);
        }
        equipedHead = heads[index];
        equipedHead.SetActive(true);
    }

    public void EquipHand(int level)
    {
        int index = LevelToIndex(level);
        if (equipedHand != null)
        {
            equipedHand.SetActive(false);
        }
        equipedHand = hands[index];
        equipedHand.SetActive(true);
    }

    public void EquipLeg(int level)
    {       
        int index = LevelToIndex(level);
        if (equipedLeg != null)
        {
            equipedLeg.SetActive(false);
        }
        equipedLeg = legs[index];
        equipedLeg.SetActive(true);
    }
}
