/*
 * Runs the game's front-end menus: role slots, hero equipment, skill and ally upgrades, the ready
 * pages before a level, the enemy preview and the in-app store. Start loads the current level's
 * scene additively and waits for it. It then reads the Level_logic and enemy spawner from that
 * scene to fill the skill, ally, enemy and ready screens; ChangeSlotId repeats this when the
 * active slot changes. All dialogs share one mask layer driven by a counter, so each ShowMask
 * needs a matching HideMask or a ClearMask. Coin costs use the Unibiller "gold" currency and stone
 * costs use the Stone component; purchase results arrive through Unibiller events that are
 * subscribed while the component is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIControl : MonoBehaviour
{
    // equip and ally upgrade
    public UILabel gem;
    public UILabel gold;

    public AllysManager allyData;
    public GameObject grids;
    public AllyUpgrade allyUpgradePanel;
    public GameObject maskLayer;
    /// <summary>
    /// Copy of allyData.allies taken after the level scene loads; the ally refresh methods index it
    /// and search it by id.
    /// </summary>
    private Ally[] allies;
    private AllyItem[] allyItems;
    private Ally selectedAlly;

    //InitGame
    private int armorId , heroId , primaryWeaponId , secondWeaponId;
    public UICheckbox initCheckbox;
    public HeroesManager heroesData;


    //equip upgrade
    public GameObject equipPanel , attributePanel , heroUiPanel;
    public EquipUpgrade equipUpgradePanel;
    public HeroIntroduce hero_introduce;

    private HeroUIItem[] heroUiItems;

    private Hero selectedHero;

    //skill upgrade
    public GameObject skillPanel;
    private SkillItem[] skillItems;
    private Skill[] skills;
    public SkillUpgradePanel skillUpgradePanel;
    private Skill selectedSkill;
    /// <summary>
    /// Equipment index chosen in OnEquipUpgrade and paid for in EquipUpgrade: 0 to 3 are armors, 4
    /// is the primary weapon and 5 is the second weapon.
    /// </summary>
    private int selectedEquipId;

    public GameObject selectHeroPanel,selectAllyPanel;


    // allyline
    private AllyItem[] selectAllyItems;

    public Ready ready_data;
    public AllySpawner ally_spawner;
    public LevelManager levelManager;
    /// <summary>
    /// Level_logic from the additively loaded level scene. It is unset until Start's load
    /// completes, and ChangeSlotId replaces it.
    /// </summary>
    private Level_logic ll;
    public UI_prompt prompt;

    public AudioClip transfer_gate;
    public AudioSource audio_source;

    /// <summary>
    /// Holds the active slot id and each slot's hero id and name. Start creates it before anything
    /// reads it.
    /// </summary>
    private SlotManage slot_m;
    private InitUnibill init_unibill;

    public GameObject prefab_gold;
    public Transform gold_parent;
    private PurchasableItem[] items;
    public GameObject waiting_shopping_panel;
    public GameObject SlotPanel;

    void Awake()
    {
        AudioController.GetSound();
        AudioController.GetAudio();
    }

    /// <summary>
    /// Deletes every PlayerPrefs key and reloads build scene 1, so anything kept in PlayerPrefs
    /// starts over.
    /// </summary>
    public void Clear_Data()
    {
        PlayerPrefs.DeleteAll();
        Application.LoadLevel(1);
    }

    void Update()
    {
        // The debug keys work only in development builds; in any other build this returns at once
        // every frame.
        if (!Debug.isDebugBuild)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            Clear_Data();
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            // L grants 1000 of the "gold" currency and 10 of each stone kind, which lets upgrades
            // be tested without playing.
            Unibiller.CreditBalance("gold", 1000);
            stone.AddIron(10);
            stone.AddGold(10);
            stone.AddSilver(10);
        }
    }

    IEnumerator Start()
    {
        // Start is a coroutine so it can wait for the additive scene load before it looks up
        // objects that the loaded scene contains.
        init_unibill = GameObject.Find("InitUnibill").GetComponent<InitUnibill>();

        StartCoroutine(Clik());

        slot_m = new SlotManage();

        // The select-role entry is shown only once slot 0 has reached level 4.
        if(levelManager.GetLevelBySlotId(0) < 4)
        {
            login_SelectRole.gameObject.SetActive(false);
        }else
        {
            login_SelectRole.gameObject.SetActive(true);
        }

        if(levelManager.GetLevelBySlotId(0) >= 5)
        {
            // A rating event is logged only when slot 0 is at level 5 or higher.
            UniRate.Instance.LogEvent(true);
        }

        heroId = slot_m.GetHeroId();

        heroUiItems = heroUiPanel.GetComponentsInChildren<HeroUIItem>();
        UpdateMoney();
        // A hero id of -1 means the active slot has no hero yet. Only the hero list and the hero
        // picker are set up, and the coroutine ends before anything that reads selectedHero or the
        // level scene runs.
        if(heroId == -1)
        {
            UpdateHeroesUI();
            FirstLoginGame();
            yield return null;
            yield break;
        }
        selectedHero = heroesData.GetHeroById(heroId);
        AsyncOperation ao;
        // When test is set, build scene 5 loads in place of the current level's named scene.
        if(test)
        {
            ao = Application.LoadLevelAdditiveAsync(5);
        }else
        {
            ao = Application.LoadLevelAdditiveAsync(levelManager.GetLevelInfoByLevel().levelName);
        }

        // Level_logic and _EnemySpawn exist only after this load completes, so every later step
        // that looks them up must stay after this yield.
        yield return ao;

        ll = GameObject.Find("Level_logic").GetComponent<Level_logic>();
        ll.level = levelManager.GetCurrentLevel();
        heroesData.Begin();

        // InitSlotList also previews the active slot's attributes through
        // UpdateSelectRoleAttribute.
        InitSlotList();

        logo_alpha.Play(true);
        logo_position.Play(true);

        // setup ready screen info
        ready_titile.text = System.String.Format(Localization.Localize("Level_title"), levelManager.GetCurrentLevel());
        ready_desc.text = Localization.Localize("Level" + levelManager.GetCurrentLevel() + "_desc");
        // Levels 1 to 3 reuse the description key as the objective text. Later levels build the
        // objective key from the level type that the loaded Level_logic reports.
        if(levelManager.GetCurrentLevel() <= 3)
        {
            ready_objective.text = Localization.Localize("Level" + levelManager.GetCurrentLevel() + "_desc");
        }else
        {
            ready_objective.text = Localization.Localize("Level_Objective_" + ll.level_type);
        }

        // The item arrays are gathered before InitAlly. The refresh methods match data to these
        // items by id and skip any data that has no item.
        skillItems = skillPanel.GetComponentsInChildren<SkillItem>();
        allyItems = grids.GetComponentsInChildren<AllyItem>();
        selectAllyItems = selectAllyPanel.GetComponentsInChildren<AllyItem>();
        allies = allyData.allies;

        InitAlly();
        
        // Checking initCheckbox selects the equipment tab, the same checkbox that ShowHeroPanel(0)
        // sets.
        initCheckbox.isChecked = true;
        
        UpdateSelectRoleAttribute(slot_m.GetSlotId());

        StartCoroutine(prompt.Begin());
        UpdateHeroesUI();

        // InitReady runs after InitAlly, so saved picks are restored into a select list whose
        // icons are already set and whose locked allies are already hidden.
        InitReady();
        InitStore();


        // FillEnemyPool must come before ShowEnemiesKind, because the preview is built from the
        // prefabs this call registers in the Enemy pool.
        FillEnemyPool();
        this.ShowEnemiesKind();
        LoadEquip(slot_m.GetSlotId(), heroId);
        InitSkill();

        // initUI runs last, so whichever menu it opens finds the store, the heroes and the
        // equipment already set up.
        initUI();
    }

    /// <summary>
    /// Number of open dialogs that use the mask. The first raises it to 1 with the mask at z -5 and
    /// its collider at -3. The second moves them to -7 and -5, so the mask also covers the first
    /// dialog. Example: the equip dialog opens (1), the NoGold confirm opens (2, mask moves), No
    /// closes it (1, mask moves back), closing the dialog (0) hides the mask.
    /// </summary>
    int mask_num = 0;

    void ShowMask()
    {
        mask_num++;
        if (mask_num == 2)
        {
            maskLayer.transform.localPosition = new Vector3(0.0f, 0.0f, -7.0f);
            maskLayer.GetComponent<BoxCollider>().center = new Vector3(0.0f, 0.0f, -5.0f);
        }
        maskLayer.SetActive(true);
    }

    void HideMask()
    {
        mask_num--;
        if (mask_num == 1)
        {
            maskLayer.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
            maskLayer.GetComponent<BoxCollider>().center = new Vector3(0.0f, 0.0f, -3.0f);
        }
        // The mask is hidden only when the count returns to zero. Between 1 and 2 only its depth
        // changes.
        if (mask_num == 0)
            maskLayer.SetActive(false);
    }

    void ClearMask()
    {
        // Sets the count to zero however many dialogs were stacked. Command_YES uses this because
        // one answer may close both the confirm box and the dialog under it.
        mask_num = 0;
        maskLayer.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
        maskLayer.GetComponent<BoxCollider>().center = new Vector3(0.0f, 0.0f, -3.0f);
        maskLayer.SetActive(false);
    }

    /// <summary>
    /// Slot picked in the slot list or for a new role. ChangeSlotId, DeleteSlotData and CreateRole
    /// act on it.
    /// </summary>
    private int tmp_slotId;

    public UILabel attack_num_select_role;
    public UILabel defence_num_select_role;
    public UILabel health_num_select_role;
    public UILabel level_select_role;
    public UILabel name_select_role;

    public GameObject delete_slot;

    /// <summary>
    /// Redraws every ChoiceSlot. The active slot's box is checked and its stats previewed. A slot
    /// whose stored hero id resolves to a Hero shows its head icon and name; any other slot shows
    /// the empty placeholder.
    /// </summary>
    public void InitSlotList()
    {
        ChoiceSlot[] all_role_icon = SlotPanel.GetComponentsInChildren<ChoiceSlot>();
        // The delete button stays hidden until SetTmpSlotId picks a slot other than the active
        // one.
        delete_slot.SetActive(false);
        foreach(ChoiceSlot item in all_role_icon)
        {
            Hero hero = heroesData.GetHeroById(slot_m.GetHeroIdBySlotId(item.id));
            if(item.id == slot_m.GetSlotId())
            {
                item.GetComponent<UICheckbox>().isChecked = true;
                UpdateSelectRoleAttribute(item.id);
            }else{
                item.GetComponent<UICheckbox>().isChecked = false;
            }
            if(hero != null)
            {
                item.headIcon.mainTexture = hero.headIcon;
                item.headIcon.gameObject.SetActive(true);
                item.name.text = slot_m.GetNameBySlotId(item.id);
                item.name.gameObject.SetActive(true);
                item.null_img.SetActive(false);
                item.null_text.SetActive(false);
            }else{
                item.name.gameObject.SetActive(false);
                item.null_img.SetActive(true);
                item.null_text.SetActive(true);
                item.headIcon.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Previews a slot without switching to it. tmp_slotId keeps the choice, and the delete button
    /// appears only for a slot that is not active, the same case DeleteSlotData requires.
    /// </summary>
    public void SetTmpSlotId(int id){
        if(slot_m.GetSlotId() == id)
        {
            delete_slot.SetActive(false);
        }else{
            delete_slot.SetActive(true);
        }
        tmp_slotId = id;

        UpdateSelectRoleAttribute(tmp_slotId);
        LoadEquip(tmp_slotId, slot_m.GetHeroIdBySlotId(tmp_slotId));
    }

    /// <summary>
    /// Puts the equipment view back to the active slot after SetTmpSlotId previewed another slot.
    /// </summary>
    public void CR_return()
    {
        LoadEquip(slot_m.GetSlotId(), heroId);
    }
    /// <summary>
    /// The Hero is looked up by the slot's hero id, so slots that picked the same hero share one
    /// object. SetSlotId is called before the Get calls so they are read with this slot set. The
    /// level shown is the slot's own level, not the current one.
    /// </summary>
    public void UpdateSelectRoleAttribute(int slotId){
        Hero hero = heroesData.GetHeroById(slot_m.GetHeroIdBySlotId(slotId));
        hero.SetSlotId(slotId);
        Debug.Log("heroid:" + hero.id);
        attack_num_select_role.text = hero.GetCurrentDamage().ToString();
        defence_num_select_role.text = hero.GetCurrentShield().ToString();
        health_num_select_role.text = hero.GetCurrentLife().ToString();
        level_select_role.text = levelManager.GetLevelBySlotId(slotId).ToString();
        name_select_role.text = hero.name;
    }

    /// <summary>
    /// Makes tmp_slotId the active slot and rebuilds what Start built. The old Level_logic, enemy
    /// pool and enemy spawner are destroyed before the new slot's level scene loads, so the name
    /// lookups afterwards find only the new copies.
    /// </summary>
    public IEnumerator ChangeSlotId()
    {
        Debug.Log ("adfadsfads");
        slot_m.SetSlotId(tmp_slotId);
        // heroesData is given the new slot id before Begin, and heroId and selectedHero are then
        // read for that slot.
        heroesData.slotId = slot_m.GetSlotId();
        heroesData.Begin();
        heroId = slot_m.GetHeroId();
        selectedHero = heroesData.GetHeroById(heroId);

        if(ll)
        {
            Destroy(ll.gameObject);
        }
        GameObject ep = GameObject.Find("_EnemyPool");
        GameObject es = GameObject.Find("_EnemySpawn");
        if(ep)
        {
            // The Enemy pool is removed from PoolManager as well as its GameObject being
            // destroyed.
            PoolManager.Pools.Destroy("Enemy");
            Destroy(ep);
        }
        if(es)
        {
            Destroy(es);
        }
        AsyncOperation ao;
        if(test)
        {
            ao = Application.LoadLevelAdditiveAsync(5);
        }else{
            // Unlike Start, the scene name comes from the level saved for the new slot.
            ao = Application.LoadLevelAdditiveAsync(levelManager.GetLevelNameByLevel(levelManager.GetLevelBySlotId(slot_m.GetSlotId())));
        }

        yield return ao;

        ll = GameObject.Find("Level_logic").GetComponent<Level_logic>();
        ll.level = levelManager.GetCurrentLevel();

        Debug.Log (3333333);
        skillItems = skillPanel.GetComponentsInChildren<SkillItem>();
        allyItems = grids.GetComponentsInChildren<AllyItem>();
        allies = allyData.allies;
        selectAllyItems = selectAllyPanel.GetComponentsInChildren<AllyItem>();
        InitAlly();
        
        initCheckbox.isChecked = true;

        UpdateHeroesUI();

        FillEnemyPool();
        this.ShowEnemiesKind();
        LoadEquip(slot_m.GetSlotId(), heroId);
        InitSkill();

        ready_titile.text = System.String.Format(Localization.Localize("Level_title"), levelManager.GetCurrentLevel());
        ready_desc.text = Localization.Localize("Level" + levelManager.GetCurrentLevel() + "_desc");
        if(levelManager.GetCurrentLevel() <= 3)
        {
            ready_objective.text = Localization.Localize("Level" + levelManager.GetCurrentLevel() + "_desc");
        }else
        {
            ready_objective.text = Localization.Localize("Level_Objective_" + ll.level_type);
        }
    }

    /// <summary>
    /// Selects the action that a confirm dialog's yes answer performs. no_gold takes the value 2,
    /// following delete_slot.
    /// </summary>
    enum Command
    {
        none = -1,
        delete_slot = 1,
        no_gold,
    }

    /// <summary>
    /// Set by ShowYesOrNo and read by Command_YES.
    /// </summary>
    Command command = Command.none;

    /// <summary>
    /// For no_gold, the equipment dialog under the confirm box is closed and the store is opened.
    /// Because two dialogs can close at once, the mask count is zeroed instead of decremented.
    /// </summary>
    public void Command_YES(){
        switch(command)
        {
        case Command.delete_slot:
            DeleteSlotData();
            break;
        case Command.no_gold:
            equipUpgradePanel.gameObject.SetActive(false);
            ShowStore();
            break;
        default:
            break;
        }

        confirm_panel.SetActive(false);
        ClearMask();
    }

    /// <summary>
    /// Only the confirm box closes, so one HideMask returns the mask to the dialog underneath, if
    /// there is one.
    /// </summary>
    public void Command_No(){
        command = Command.none;
        confirm_panel.SetActive(false);
        HideMask();
    }

    public void Command_OK()
    {
        message_panel.SetActive(false);
        HideMask();
    }

    void ShowMessage(string msg)
    {
        message_panel.SetActive (true);
        // msg is a localization key. The text goes into the panel's child named "Label - title",
        // so that child must exist.
        message_panel.transform.FindChild("Label - title").GetComponent<UILabel>().text = Localization.Localize(msg);
        ShowMask();
    }

    void ShowYesOrNo(Command cmd, string msg)
    {
        command = cmd;
        confirm_panel.SetActive (true);
        confirm_panel.transform.FindChild ("Label - title").GetComponent<UILabel>().text = Localization.Localize (msg);
        ShowMask();
    }

    /// <summary>
    /// Only asks. The deletion itself happens in Command_YES.
    /// </summary>
    public void ReadyDeleteSlotData(){

        ShowYesOrNo(Command.delete_slot, "DeleteSolt");
    }

    public void DeleteSlotData()
    {
        // The active slot can never be deleted, even if this is called directly.
        if(tmp_slotId == slot_m.GetSlotId())
            return;

        // clear hero data
        Hero hero = heroesData.GetHeroById(slot_m.GetHeroIdBySlotId(tmp_slotId));
        // The hero id is read from the slot before the slot data is cleared further down. Clearing
        // the slot first would lose which hero to clear.
        hero.ClearHeroData(tmp_slotId);

        // clear level data (current level unlock ally)
        levelManager.ClearLevelData(tmp_slotId);

        slot_m.ClearSlotDataBySlotId(tmp_slotId);

        // update slot pannel
        InitSlotList();
    }

    /// <summary>
    /// Opens the menu that TransformControl says the scene was entered for. Barrack and hero set
    /// prompt.canNext first.
    /// </summary>
    public void initUI()
    {
        TransformControl tc = TransformControl.Instance;
        switch(tc.GetMenuType())
        {
        case GotoType.main:
            ShowMain();
            break;
        case GotoType.shop:
            ShowStore();
            break;
        case GotoType.barrack:
            prompt.canNext = true;
            ShowBarrack();
            break;
        case GotoType.hero:
            prompt.canNext = true;
            ShowHero();
            break;
        case GotoType.nextSet:
            ShowNext();
            break;
        default:
            break;
        }
    }

    public BoxCollider btn_equip_upgrade;
    public GameObject upgrade_anim;

    public AudioClip upgrade_audio;

    public MobileMovieTexture mmt;

    public ParticleSystem upgrade_ps;
    public AudioClip upgrade_completed_audio;

    /// <summary>
    /// Fills the upgrade dialog for one equipment index. All stone icons and counts are hidden
    /// first, then at most two cost boxes are shown. The first box shows iron, otherwise silver,
    /// otherwise gold. The second shows silver or gold after iron, or gold after silver. Example:
    /// iron 3, silver 0, gold 2 puts iron 3 in the first box and gold 2 in the second.
    /// </summary>
    public void OnEquipUpgrade(int id){
        prompt.Next();
        selectedEquipId = id;
        equipUpgradePanel.btn_upgrade.GetComponent<UIButton>().isEnabled = true;

        equipUpgradePanel.icon_gold.SetActive(false);
        equipUpgradePanel.icon_gold_2.SetActive(false);

        equipUpgradePanel.icon_iron.SetActive(false);
        equipUpgradePanel.icon_iron_2.SetActive(false);

        equipUpgradePanel.icon_silver.SetActive(false);
        equipUpgradePanel.icon_silver_2.SetActive(false);

        equipUpgradePanel.stone_num.gameObject.SetActive(false);
        equipUpgradePanel.stone_num_2.gameObject.SetActive(false);
        equipUpgradePanel.stone_box_2.SetActive(false);

        if (id < 4)
        {
            Armor armor = selectedHero.armors[id];
            Texture[] levelTextures = armor.GetLevelTextures();
            // Level textures are indexed by level number, so the array needs an entry for every
            // level up to the top one.
            equipUpgradePanel.c_icon.mainTexture = levelTextures[armor.GetLevel()];
            // A next level of -1 means the item is at its top level. The upgrade button is
            // disabled, and this branch neither opens the dialog nor shows the mask.
            if (armor.GetNextLevel() != -1)
            {
                equipUpgradePanel.n_icon.mainTexture = levelTextures[armor.GetNextLevel()];
                equipUpgradePanel.money.text = armor.GetNextPrice().ToString();
                equipUpgradePanel.n_value.text = armor.GetNextHealth().ToString();

                if (armor.GetNextIron() != 0)
                {
                    equipUpgradePanel.icon_iron.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.text = armor.GetNextIron().ToString();
                    if(armor.GetNextSilver() != 0)
                    {
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.icon_silver_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.text = armor.GetNextSilver().ToString();
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.gameObject.SetActive(true);
                    }else if(armor.GetNextGold() != 0)
                    {
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.icon_gold_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.text = armor.GetNextGold().ToString();
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.gameObject.SetActive(true);
                    }
                }else if(armor.GetNextSilver() != 0)
                {
                    equipUpgradePanel.icon_silver.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.text = armor.GetNextSilver().ToString();
                    if(armor.GetNextGold() != 0)
                    {
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.icon_gold_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.text = armor.GetNextGold().ToString();
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.gameObject.SetActive(true);
                    }
                }else if(armor.GetNextGold() != 0)
                {
                    equipUpgradePanel.icon_gold.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.text = armor.GetNextGold().ToString();
                }
                equipUpgradePanel.gameObject.SetActive(true);
                // The upgrade button collider is turned back on here after EquipUpgrade turned it
                // off.
                btn_equip_upgrade.enabled = true;
                ShowMask();
            }else
            {
                equipUpgradePanel.btn_upgrade.GetComponent<UIButton>().isEnabled = false;
            }

            // Armor compares health, so only the health icons stay visible.
            equipUpgradePanel.c_value.text = armor.GetHealth().ToString();
            equipUpgradePanel.c_icon_attack.SetActive(false);
            equipUpgradePanel.c_icon_defence.SetActive(false);
            equipUpgradePanel.n_icon_attack.SetActive(false);
            equipUpgradePanel.n_icon_defence.SetActive(false);
            equipUpgradePanel.c_icon_health.SetActive(true);
            equipUpgradePanel.n_icon_health.SetActive(true);
        }else if (id == 4)
        {
            // The primary weapon follows the same cost-box rules as armor but compares damage.
            PrimaryWeapon primaryWeapon = selectedHero.primaryWeapon;
            Texture[] levelTextures = primaryWeapon.GetLevelTextures();
            equipUpgradePanel.c_icon.mainTexture = levelTextures[primaryWeapon.GetLevel()];
            if (primaryWeapon.GetNextLevel() != -1)
            {
                equipUpgradePanel.n_icon.mainTexture = levelTextures[primaryWeapon.GetNextLevel()];
                equipUpgradePanel.n_value.text = primaryWeapon.GetNextDamage().ToString();
                equipUpgradePanel.money.text = primaryWeapon.GetNextPrice().ToString();

                if (primaryWeapon.GetNextIron() != 0)
                {
                    equipUpgradePanel.icon_iron.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.text = primaryWeapon.GetNextIron().ToString();
                    if(primaryWeapon.GetNextSilver() != 0)
                    {
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.icon_silver_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.text = primaryWeapon.GetNextSilver().ToString();
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.gameObject.SetActive(true);
                    }else if(primaryWeapon.GetNextGold() != 0)
                    {
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.icon_gold_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.text = primaryWeapon.GetNextGold().ToString();
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.gameObject.SetActive(true);
                    }
                }else if(primaryWeapon.GetNextSilver() != 0)
                {
                    equipUpgradePanel.icon_silver.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.text = primaryWeapon.GetNextSilver().ToString();
                    if(primaryWeapon.GetNextGold() != 0)
                    {
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.icon_gold_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.text = primaryWeapon.GetNextGold().ToString();
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.gameObject.SetActive(true);
                    }
                }else if(primaryWeapon.GetNextGold() != 0)
                {
                    equipUpgradePanel.icon_gold.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.text = primaryWeapon.GetNextGold().ToString();
                }
                equipUpgradePanel.gameObject.SetActive(true);
                ShowMask();
            }else
            {
                equipUpgradePanel.btn_upgrade.GetComponent<UIButton>().isEnabled = false;
            }
            // The weapon rows show attack icons only.
            equipUpgradePanel.c_value.text = primaryWeapon.GetDamage().ToString();
            equipUpgradePanel.c_icon_defence.SetActive(false);
            equipUpgradePanel.c_icon_health.SetActive(false);
            equipUpgradePanel.n_icon_defence.SetActive(false);
            equipUpgradePanel.n_icon_health.SetActive(false);
            equipUpgradePanel.c_icon_attack.SetActive(true);
            equipUpgradePanel.n_icon_attack.SetActive(true);
        }else if (id == 5)
        {
            // The second weapon follows the same rules but compares defence values.
            SecondWeapon secondWeapon = selectedHero.secondWeapon;
            Texture[] levelTextures = secondWeapon.GetLevelTextures();
            equipUpgradePanel.c_icon.mainTexture = levelTextures[secondWeapon.GetLevel()];
            if (secondWeapon.GetNextLevel() != -1)
            {
                equipUpgradePanel.n_icon.mainTexture = levelTextures[secondWeapon.GetNextLevel()];
                equipUpgradePanel.n_value.text = secondWeapon.GetNextDefence().ToString();
                equipUpgradePanel.money.text = secondWeapon.GetNextPrice().ToString();

                if (secondWeapon.GetNextIron() != 0)
                {
                    equipUpgradePanel.icon_iron.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.text = secondWeapon.GetNextIron().ToString();
                    if(secondWeapon.GetNextSilver() != 0)
                    {
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.icon_silver_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.text = secondWeapon.GetNextSilver().ToString();
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.gameObject.SetActive(true);
                    }else if(secondWeapon.GetNextGold() != 0)
                    {
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.icon_gold_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.text = secondWeapon.GetNextGold().ToString();
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.gameObject.SetActive(true);
                    }
                }else if(secondWeapon.GetNextSilver() != 0)
                {
                    equipUpgradePanel.icon_silver.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.text = secondWeapon.GetNextSilver().ToString();
                    if(secondWeapon.GetNextGold() != 0)
                    {
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.icon_gold_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.text = secondWeapon.GetNextGold().ToString();
                        equipUpgradePanel.stone_box_2.SetActive(true);
                        equipUpgradePanel.stone_num_2.gameObject.SetActive(true);
                    }
                }else if(secondWeapon.GetNextGold() != 0)
                {
                    equipUpgradePanel.icon_gold.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.gameObject.SetActive(true);
                    equipUpgradePanel.stone_num.text = secondWeapon.GetNextGold().ToString();
                }
                equipUpgradePanel.gameObject.SetActive(true);
                ShowMask();
            }else
            {
                equipUpgradePanel.btn_upgrade.GetComponent<UIButton>().isEnabled = false;
            }
            // The second weapon rows show defence icons only.
            equipUpgradePanel.c_value.text = secondWeapon.GetDefence().ToString();
            equipUpgradePanel.c_icon_attack.SetActive(false);
            equipUpgradePanel.c_icon_health.SetActive(false);
            equipUpgradePanel.n_icon_attack.SetActive(false);
            equipUpgradePanel.n_icon_health.SetActive(false);
            equipUpgradePanel.c_icon_defence.SetActive(true);
            equipUpgradePanel.n_icon_defence.SetActive(true);
        }
    }

    /// <summary>
    /// Pays for the selected equipment upgrade. Coins are checked first, then the stones; coins and
    /// stones are taken together, and only then the level rises. A coin shortfall offers the store
    /// through a confirm dialog.
    /// </summary>
    public void EquipUpgrade()
    {
        prompt.Next();
        bool is_lvup = false;
        Hero hero = selectedHero;
        // The same 0 to 3, 4 and 5 mapping as in OnEquipUpgrade applies to the index stored there.
        if (selectedEquipId < 4)
        {
            Armor armor = hero.armors[selectedEquipId];
            // The coin check here keeps a coin shortfall, which offers the store, separate from a
            // stone shortfall, which PayUpgrade reports.
            if(Unibiller.GetCurrencyBalance("gold") >= armor.GetNextPrice())
            {
                if(PayUpgrade(armor.GetNextPrice(), armor.GetNextIron(), armor.GetNextSilver(), armor.GetNextGold()))
                {
                    armor.Upgrade();
                    is_lvup = true;
                }else
                {
                    ShowMessage("NoStone");
                }

            }else
            {
                // The equipment dialog stays open under the confirm box, so the mask count reaches
                // 2.
                ShowYesOrNo(Command.no_gold,"NoGold");
            }
        }
        else if (selectedEquipId == 4)
        {
            PrimaryWeapon primaryWeapon = hero.primaryWeapon;
            if(Unibiller.GetCurrencyBalance("gold") >= primaryWeapon.GetNextPrice())
            {
                if(PayUpgrade(primaryWeapon.GetNextPrice(), primaryWeapon.GetNextIron(), primaryWeapon.GetNextSilver(), primaryWeapon.GetNextGold()))
                {
                    primaryWeapon.Upgrade();
                    is_lvup = true;
                }else
                {
                    ShowMessage("NoStone");
                }
            }else
            {
                ShowYesOrNo(Command.no_gold,"NoGold");
            }
        }
        else if (selectedEquipId == 5)
        {
            SecondWeapon secondWeapon = hero.secondWeapon;
            if(Unibiller.GetCurrencyBalance("gold") >= secondWeapon.GetNextPrice())
            {
                if(PayUpgrade(secondWeapon.GetNextPrice(), secondWeapon.GetNextIron(), secondWeapon.GetNextSilver(), secondWeapon.GetNextGold()))
                {
                    secondWeapon.Upgrade();
                    is_lvup = true;
                }else
                {
                    ShowMessage("NoStone");
                }
            }else
            {
                ShowYesOrNo(Command.no_gold,"NoGold");
            }
        }

        if(is_lvup)
        {
            // The upgrade button collider stays off while the animation runs, so taps cannot start
            // another upgrade until the dialog is reopened.
            btn_equip_upgrade.enabled = false;
            UpdateMoney();
            StartCoroutine(PlayUpgradeEquipAnim());
        }
    }

    /// <summary>
    /// Takes an upgrade's coins and stones together; short of any stone it takes nothing.
    /// </summary>
    bool PayUpgrade(int price, int iron, int silver, int gold)
    {
        // All three stone counts are checked before any coins are taken. Example: holding iron 5,
        // silver 0, gold 1 against a cost of iron 3, silver 0, gold 2 fails on gold, and the coin
        // balance is untouched.
        if(stone.GetIronNumber() < iron || stone.GetSilverNumber() < silver || stone.GetGoldNumber() < gold)
            return false;
        Unibiller.DebitBalance("gold", price);
        // && stops at the first Sub call that returns false, so the stones after it are not taken.
        return stone.SubIron(iron) && stone.SubSilver(silver) && stone.SubGold(gold);
    }

    /// <summary>
    /// Runs on fixed delays of 0.5, 0.5, 3.9 and 0.9 seconds, about 5.8 seconds in all. It then
    /// closes the dialog through ClickClose, which also drops the mask, and LoadEquip redraws the
    /// active slot with the new level. The tweens are reset at the end so the next upgrade plays
    /// them from the start.
    /// </summary>
    IEnumerator PlayUpgradeEquipAnim()
    {
        equipUpgradePanel.anim_object.GetComponent<TweenAlpha>().Play(true);
        yield return new WaitForSeconds(0.5f);
        equipUpgradePanel.next_level.GetComponent<TweenPosition>().Play(true);
        yield return new WaitForSeconds(0.5f);
        TweenScale ts = upgrade_anim.GetComponent<TweenScale>();
        upgrade_anim.SetActive(true);
        ts.Reset();
        ts.Play(true);

        mmt.Play();
        audio_source.PlayOneShot(upgrade_audio);
        yield return new WaitForSeconds(3.9f);
        upgrade_anim.SetActive(false);
        upgrade_ps.Play();
        audio_source.PlayOneShot(upgrade_completed_audio);
        yield return new WaitForSeconds(0.9f);
        upgrade_ps.Stop();
        equipUpgradePanel.anim_object.GetComponent<TweenAlpha>().Reset();
        equipUpgradePanel.next_level.GetComponent<TweenPosition>().Reset();

        ClickClose();
        LoadEquip(slot_m.GetSlotId(), heroId);
    }

    /// <summary>
    /// Hero whose model was shown last, so LoadEquip can hide that model when a different hero's
    /// model replaces it.
    /// </summary>
    private Hero preHero;

    public UILabel iron_total;
    public UILabel silver_total;
    public UILabel gold_total;
    public Stone stone;

    public UITexture selectedHeadIcon;
    public UILabel attack_num;
    public UILabel defence_num;
    public UILabel health_num;

    public UITexture selectedIcon;

    /// <summary>
    /// Redraws the equipment tab for one slot and hero: stone totals, the hero model, armor rows,
    /// weapon rows and attribute numbers. It serves both the active slot and the preview of another
    /// slot from SetTmpSlotId.
    /// </summary>
    public void LoadEquip(int slot, int heroId){
        iron_total.text = stone.GetIronNumber().ToString();
        silver_total.text = stone.GetSilverNumber().ToString();
        gold_total.text = stone.GetGoldNumber().ToString();
        Debug.Log("Equip hero id:" + heroId);
        Hero hero = heroesData.GetHeroById(heroId);
        // The slot is set before the model is loaded and before any level is read, as in
        // UpdateSelectRoleAttribute.
        hero.SetSlotId(slot);

        hero.LoadModel();

        // The old model is hidden only when the hero differs. For the same hero it stays active
        // and is simply equipped again.
        if(preHero != null && preHero.model.heroId != hero.model.heroId){
            preHero.model.gameObject.SetActive(false);
        }
        preHero = hero;
        hero.model.gameObject.SetActive(true);

        Armor[] armors = hero.armors;
        PrimaryWeapon primaryWeapon = hero.primaryWeapon;
        SecondWeapon secondWeapon = hero.secondWeapon;

        EquipUIItem[] equipUIItems = equipPanel.GetComponent<EquipUIPanel>().equipUIItems;
        EquipUIItem eui = null;
        Armor armor = null;

        selectedHeadIcon.mainTexture = hero.headIcon;

        // Only the first four armors get rows. Each armor is matched to a UI item by id, and the
        // loop moves on when no item matches.
        for (int i = 0; i < armors.Length; i++)
        {
            if (i < 4)
            {
                armor = armors[i];
                foreach (EquipUIItem item in equipUIItems)
                {
                    if (item.id == armor.id)
                    {
                        eui = item;
                        break;
                    }
                }
                if (eui == null)
                {
                    continue;
                }
                eui.max.text = armor.GetMax().ToString();
                eui.value.text = armor.GetHealth().ToString();
                eui.icon.mainTexture = armor.GetIcon();

                // The level pips are cleared, then the first GetLevel of them are checked. Level 2
                // checks pips 0 and 1, so a level must not exceed the number of pips.
                for (int j = 0; j < eui.levelIcon.Length; j++)
                {
                    eui.levelIcon[j].isChecked = false;
                }

                for (int j = 0; j < armor.GetLevel(); j++)
                {
                    eui.levelIcon[j].isChecked = true;
                }

                // The model is equipped with each armor's id and current level, so the 3D hero
                // matches the rows.
                hero.model.EquipArmor(armor.id, armor.GetLevel());
            }
        }

        // weapon
        if (primaryWeapon.weaponLevels.Length != 0)
        {
            // The weapon rows are the fixed UI items 4 and 5, not matched by id. A weapon with no
            // levels is left as it is.
            eui = equipUIItems[4];
            eui.max.text = primaryWeapon.GetMax().ToString();
            eui.value.text = primaryWeapon.GetDamage().ToString();
            eui.icon.mainTexture = primaryWeapon.GetIcon();

            for (int j = 0; j < eui.levelIcon.Length; j++)
            {
                eui.levelIcon[j].isChecked = false;
            }

            for (int j = 0; j < primaryWeapon.GetLevel(); j++)
            {
                eui.levelIcon[j].isChecked = true;
            }

            hero.model.EquipPrimaryWeapon(primaryWeapon.GetLevel());
        }

        if (secondWeapon.weaponLevels.Length != 0)
        {
            // A hero whose second weapon has no levels has that row hidden in the else branch
            // below.
            equipUIItems[5].gameObject.SetActive(true);
            eui = equipUIItems[5];
            eui.max.text = secondWeapon.GetMax().ToString();
            eui.value.text = secondWeapon.GetDefence().ToString();
            eui.icon.mainTexture = secondWeapon.GetIcon();

            for (int j = 0; j < eui.levelIcon.Length; j++)
            {
                eui.levelIcon[j].isChecked = false;
            }

            for (int j = 0; j < secondWeapon.GetLevel(); j++)
            {
                eui.levelIcon[j].isChecked = true;
            }

            hero.model.EquipSecondWeapon(secondWeapon.GetLevel());
        }
        else
        {
            equipUIItems[5].gameObject.SetActive(false);
        }

        // attribute
        UpdateAttributeUI();
    }

    /// <summary>
    /// Gems come from Money.Gem and coins from the Unibiller "gold" currency. Call this after any
    /// credit or debit so the top bar matches.
    /// </summary>
    public void UpdateMoney()
    {
        gem.text = Money.Gem.ToString();
        gold.text = Unibiller.GetCurrencyBalance("gold").ToString();
        Debug.Log("gold:"+ gold.text);
    }

    /// <summary>
    /// SkillIconActive gets a fresh array sized to this hero's skills, and UpdateSkillUI fills it
    /// in order. It runs after the level scene loads because UpdateSkillUI reads ll.isTutorial.
    /// </summary>
    public void InitSkill()
    {
        skills = selectedHero.skills;
        int start = 0;
        int end = skills.Length;
        SkillIconActive.Instance.skills = new Skill[end];
        UpdateSkillUI(start, end);
    }

    /// <summary>
    /// id is an index into skills and also part of the localization keys "Hero{heroId}Skill{id}_l"
    /// and "_d". The mask is shown once for each call, which SkillUpgrade relies on when it reopens
    /// the dialog.
    /// </summary>
    public void OnSkillUpgrade(int id)
    {
        skillUpgradePanel.gameObject.SetActive(true);
        skillUpgradePanel.uiButton.isEnabled = true;
        skillUpgradePanel.upgrad_icon.SetActive(true);
        selectedSkill = skills[id];
        skillUpgradePanel.icon.mainTexture = selectedSkill.icon;
        skillUpgradePanel.name.text = Localization.Localize("Hero" + heroId + "Skill" + id + "_l");
        skillUpgradePanel.desc.text = Localization.Localize("Hero" + heroId + "Skill" + id + "_d");

        // Status 0 means locked. The lock icon and the unlock level are shown in its place.
        if(skills[id].GetStatus() == 0)
        {
            skillUpgradePanel.unlock_desc.gameObject.SetActive(true);
            skillUpgradePanel.lock_icon.gameObject.SetActive(true);
            skillUpgradePanel.unlock_desc.text = System.String.Format(Localization.Localize("Equ_Skill_Unlock"),skills[id].unlock_level.ToString());
        }else
        {
            skillUpgradePanel.lock_icon.gameObject.SetActive(false);
            skillUpgradePanel.unlock_desc.gameObject.SetActive(false);
        }

        ShowMask();
    }

    /// <summary>
    /// The same skill index is refreshed, then the dialog is reopened to show the new values.
    /// OnSkillUpgrade shows the mask again, so the dialog's own mask layer is hidden first.
    /// </summary>
    public void SkillUpgrade()
    {
        selectedSkill.Upgrade();
        UpdateSkillUI(selectedSkill.id, selectedSkill.id + 1);
        HideMask();
        OnSkillUpgrade(selectedSkill.id);
    }

    /// <summary>
    /// Recomputes the status of skills in [start, end) and redraws their items. SkillUpgrade passes
    /// a skill's id as the index, so skill ids must match their array positions.
    /// </summary>
    public void UpdateSkillUI(int start, int end)
    {
        for(int i = start; i < end; i++)
        {
            SkillItem item = null;
            Skill skill = skills[i];
            SkillIconActive.Instance.skills[i] = skill;
            // Status is 1 when unlock_level is at or below the current level, otherwise 0.
            // Example: unlock_level 3 gives 1 on level 3 and 0 on level 2.
            if(skill.unlock_level <= levelManager.GetCurrentLevel())
            {
                skill.SetStatus(1);
            }else{
                skill.SetStatus(0);
            }

            // On the tutorial's first level every skill shows as locked, whatever its unlock
            // level.
            if(ll.isTutorial && levelManager.GetCurrentLevel() == 1)
                skill.SetStatus(0);

            foreach(SkillItem si in skillItems)
            {
                if(si.id == skill.id)
                    item = si;
            }

            if(item == null)
            {
                continue;
            }
            int status = skill.GetStatus();
            item.icon.mainTexture = skill.icon;
            item.icon.color = Color.white;
            // Skill levels start at 0, so the label adds one: level 0 reads "1".
            item.level.text = (skill.GetLevel() + 1).ToString();

            if(status == 0)
            {
                item.status0.SetActive(true);
                item.status1.SetActive(false);
                item.icon.color = Color.gray;
            }else if(status == 1)
            {
                item.status0.SetActive(false);
                item.status1.SetActive(true);
            }else if(status == 2)
            {
                item.status0.SetActive(false);
                item.status1.SetActive(true);
            }

        }
    }

    public void InitAlly()
    {
        int start = 0;
        int end = allies.Length;
        UpdateAllyUI(start, end);
    }

    /// <summary>
    /// Refreshes allies in [start, end) and their entries in the ready screen's select list.
    /// AllyUpgrade passes an ally's id as the index, so ids must match positions in allies.
    /// </summary>
    public void UpdateAllyUI(int start, int end)
    {
        for (int i = start; i < end; i++)
        {
            AllyItem item = null;
            Ally ally = allies[i];
            // The comparison is strict, so an ally with unlock_level 4 unlocks on level 5. Status
            // is only ever raised to 1 here and never reset to 0.
            if(ally.unlock_level < levelManager.GetCurrentLevel()){
                ally.SetStatus(1);
            }
            foreach (AllyItem ai in allyItems)
            {
                if (ai.id == ally.id)
                {
                    item = ai;
                    break;
                }
            }

            if (item == null)
            {
                continue;
            }

            // select ally
            AllyItem selectedAllyItem = null;
            foreach (AllyItem ai in selectAllyItems)
            {
                if (ai.id == ally.id)
                {
                    selectedAllyItem = ai;
                    break;
                }
            }
            if (selectedAllyItem != null)
            {
                selectedAllyItem.icon.mainTexture = ally.icon;
            }

            // A locked ally's select-list entry is hidden, and that is why the grid is
            // repositioned at the end.
            if (ally.GetStatus() == 0 && selectedAllyItem)
            {
                selectedAllyItem.gameObject.SetActive(false);
            }

            item.icon.mainTexture = ally.icon;
            item.icon.color = Color.white;

            int status = ally.GetStatus();
            AllyLevel nextLevel = ally.GetNextLevelInfo();
            // The collider is enabled first and disabled again only for a locked ally, so a grey
            // icon cannot be clicked.
            item.icon.gameObject.GetComponent<BoxCollider>().enabled = true;
            if (status == 0)
            {
                item.status0.SetActive(true);
                item.status1.SetActive(false);
                item.status2.SetActive(false);
                item.icon.color = Color.gray;
                item.icon.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            else if (status == 1)
            {
                item.status0.SetActive(false);
                item.status1.SetActive(true);
                item.status2.SetActive(false);
            }
            else if (status == 2)
            {
                item.status0.SetActive(false);
                item.status1.SetActive(true);
                item.status2.SetActive(true);
            }
            if (nextLevel != null)
            {
                // The label shows the next level's number, or "Level full" when GetNextLevelInfo
                // returns null.
                item.level.GetComponent<UILabel>().text = "Level " + nextLevel.level;
            }
            else
            {
                item.level.GetComponent<UILabel>().text = "Level full";
            }
        }
        selectAllyPanel.GetComponentInChildren<UIGrid>().Reposition();
    }

    public void CloseUpgradeSkillPanel()
    {
        prompt.Next();
        skillUpgradePanel.gameObject.SetActive(false);
        HideMask();
    }

    public void CloseAllyUpgradePanel()
    {
        prompt.Next();
        allyUpgradePanel.gameObject.SetActive(false);
        HideMask();
    }

    /// <summary>
    /// Closes all three upgrade dialogs and stops the ally movie, but lowers the mask count only
    /// once, so exactly one of them should be open.
    /// </summary>
    public void ClickClose()
    {
        allyUpgradePanel.gameObject.SetActive(false);
        equipUpgradePanel.gameObject.SetActive(false);
        skillUpgradePanel.gameObject.SetActive(false);
        allyUpgradePanel.mobileMovie.Stop();
        HideMask();
    }

    public void ClickAlly(int id)
    {
        allyUpgradePanel.gameObject.SetActive(true);
        // The name and description keys are built from the ally id.
        allyUpgradePanel.name.text = Localization.Localize("Ally" + id + "_l");
        allyUpgradePanel.description.text = Localization.Localize("Ally" + id + "_d");
        ShowMask();
        // The ally is found by id, not by index. If none matches, selectedAlly keeps its previous
        // value.
        for (int i = 0; i < allies.Length; i++)
        {
            if (allies[i].id == id)
            {
                selectedAlly = allies[i];
                break;
            }
        }

        UpdateAllyUpgradePanel();
        // In the tutorial, opening an ally also moves the prompt on.
        if(ll.isTutorial)
            prompt.Next();
    }

    /// <summary>
    /// An unlocked ally plays its movie and shows current health and damage. While a next level
    /// exists it also shows the next values and enables upgrading. A locked ally shows the lock
    /// window with the upgrade button disabled.
    /// </summary>
    public void UpdateAllyUpgradePanel()
    {
        int status = selectedAlly.GetStatus();
        if (status != 0)
        {
            allyUpgradePanel.unlock_desc.gameObject.SetActive(false);
            allyUpgradePanel.description.gameObject.SetActive(true);
            allyUpgradePanel.movie_window.SetActive(true);
            allyUpgradePanel.lock_window.SetActive(false);
            allyUpgradePanel.mobileMovie.Path = selectedAlly.moviePath;
            allyUpgradePanel.mobileMovie.Play();
            AllyLevel currentLevelInfo = selectedAlly.GetCurrentLevelInfo();
            AllyLevel nextLevelInfo = selectedAlly.GetNextLevelInfo();

            allyUpgradePanel.current1.text = currentLevelInfo.health.ToString();
            allyUpgradePanel.current2.text = currentLevelInfo.damage.ToString();

            if (nextLevelInfo != null)
            {
                allyUpgradePanel.info.SetActive(true);
                allyUpgradePanel.next1.text = nextLevelInfo.health.ToString();
                allyUpgradePanel.next2.text = nextLevelInfo.damage.ToString();
                allyUpgradePanel.upgradeBtn.isEnabled = true;
            }
            else
            {
                allyUpgradePanel.info.SetActive(false);
                allyUpgradePanel.upgradeBtn.isEnabled = false;
            }
        }
        else
        {
            allyUpgradePanel.movie_window.SetActive(false);
            allyUpgradePanel.lock_window.SetActive(true);
            allyUpgradePanel.upgradeBtn.isEnabled = false;
            allyUpgradePanel.info.SetActive(false);
            allyUpgradePanel.unlock_desc.gameObject.SetActive(true);
            allyUpgradePanel.description.gameObject.SetActive(false);
            allyUpgradePanel.unlock_desc.text = "Unlock at wave 5";
        }
    }

    public void AllyUpgrade()
    {
        // Whether DebitBalance succeeds decides everything. On failure nothing changes and no
        // message is shown; on success the ally is upgraded, redrawn, and the dialog closes.
        if (Unibiller.DebitBalance("gold", selectedAlly.GetNextLevelInfo().price))
        {
            selectedAlly.Upgrade();
            UpdateAllyUI(selectedAlly.id, selectedAlly.id + 1);
            UpdateAllyUpgradePanel();
            ClickClose();
            UpdateMoney();
        }
    }

    public void HeroHire()
    {

    }

    private void UpdateAttributeUI(){
        attack_num.text = selectedHero.GetCurrentDamage().ToString();
        defence_num.text = selectedHero.GetCurrentShield().ToString();
        health_num.text = selectedHero.GetCurrentLife().ToString();

    }

    /// <summary>
    /// Sets heroes 0 and 1 to unlocked every time. Other heroes depend on saved status or a
    /// purchase. If several UI items share an id, the last one is used.
    /// </summary>
    private void UpdateHeroesUI()
    {
        for (int i = 0; i < heroesData.heroes.Length; i++)
        {
            Hero hero = heroesData.heroes[i];
            int id = hero.id;

            if (hero.id == 0 || hero.id == 1)
            {
                hero.SetStatus(1);
            }

            int status = hero.GetStatus();
            HeroUIItem item = null;
            foreach (HeroUIItem hui in heroUiItems)
            {
                if (hui.id == id)
                {
                    item = hui;
                }
            }
            if(item == null){
                continue;
            }

            // Below level 4, the item of every hero other than 0 and 1 is hidden.
            if (levelManager.GetCurrentLevel() < 4)
            {
                if (item.id != 0 && item.id != 1)
                {
                    item.gameObject.SetActive(false);
                }
            }

            item.icon.mainTexture = hero.icon;
            item.name.text = Localization.Localize(hero.name);
        }
    }

    /// <summary>
    /// Switches tabs by moving panels. The chosen panel goes to the origin and the other two go out
    /// to x 1000.
    /// </summary>
    public void ShowHeroPanel(int id)
    {
        if (id == 0)
        {
            initCheckbox.isChecked = true;
            equipPanel.transform.localPosition = Vector3.zero;
            skillPanel.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
            attributePanel.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
        }
        else if (id == 1)
        {
            skillPanel.transform.localPosition = Vector3.zero;
            equipPanel.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
            attributePanel.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
        }
        else if (id == 2)
        {
            attributePanel.transform.localPosition = Vector3.zero;
            skillPanel.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
            equipPanel.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
        }
    }

    /// <summary>
    /// Ready flow page from 0 to 3: 0 is the main screen, 1 the level briefing, 2 the ally choice
    /// and 3 departure. Back and Next keep it within that range.
    /// </summary>
    int page = 0;


    public BoxCollider btn_next_coll;
    public BoxCollider btn_play_coll;
    public BoxCollider btn_back_coll;

    public GameObject ready;
    public UITweener playButton;
    public UITweener backButton;
    public UITweener nextButton;
    public UITweener leftPanel;
    public UITweener rightPanel;
    public GameObject ready_hero;
    public CameraController cameraController;

    public CameraController camera_enemies_kind;

    public void Back()
    {
        // The next-button collider stays off until ShowPage has run its delays, so repeated taps
        // cannot stack page changes.
        btn_next_coll.enabled = false;
        if (page != 0)
        {
            page--;
        }
        StartCoroutine(ShowPage());
    }

    public void Next()
    {
        // Below level 3 the ready pages are bypassed. The loaded pools, spawners and level logic
        // are kept across the scene change, and the level map is entered at once. The page still
        // advances and is shown afterwards.
        if (levelManager.GetCurrentLevel() < 3)
        {
            Object.DontDestroyOnLoad(GameObject.Find("_EnemyPool"));
            Object.DontDestroyOnLoad(GameObject.Find("_EnemySpawn"));
            Object.DontDestroyOnLoad(GameObject.Find("_PlayerPool"));
            Object.DontDestroyOnLoad(GameObject.Find("_PlayerSpawn"));
            Object.DontDestroyOnLoad(GameObject.Find("Level_logic"));
            TransformControl.Instance.TransformScene (GotoType.nextLevel, ll.Map_name);
        }
        btn_next_coll.enabled = false;
        btn_play_coll.enabled = false;
        if (page < 3)
        {
            page++;
        }

        prompt.Next();
        
        StartCoroutine(ShowPage());
    }

    /// <summary>
    /// Restores the ally ids saved by SetReadyAllyIds into the ready slots, in their saved order. A
    /// null list means nothing was saved.
    /// </summary>
    public void InitReady(){
        int[] ids = heroesData.GetReadyAllyIds();

        if(ids == null)
        {
            return;
        }
        for(int i = 0; i < ids.Length; i++)
        {
            Ready_SelectAlly(ids[i]);
        }
    }

    /// <summary>
    /// Page shown before the current ShowPage. Going from page 2 back to page 1 uses it to slide
    /// the ally panel out.
    /// </summary>
    private int prePage = -1;
    public UITexture hero_icon;
    public UITweener hero_introduce_tween;

    public ParticleSystem ps;

    

    /// <summary>
    /// Allies chosen for the level, in slot order. FillAllyPool reads from it, and the first four
    /// fill the spawner's numbered slots.
    /// </summary>
    public ArrayList selected_Allies = new ArrayList();

    public bool test;

    public UILabel ready_titile;
    public UILabel ready_objective;
    public UILabel ready_desc;
    public GameObject ready_titilePanel;

    public EnemyManager enemyManager;
    public Transform enemyNamePrefab;
    public Ready_SelectedAllyPanel selectedAllyPanel;

    /// <summary>
    /// Plays the transition into page. The selected hero is published to HeroData_Global first. The
    /// colliders that Back and Next switched off come back on only after the page's delays,
    /// including when page 3 refuses to leave.
    /// </summary>
    public IEnumerator ShowPage()
    {
        
        HeroData_Global.hero = selectedHero;
        switch (page)
        {
            case 0:
                camera_enemies_kind.SlideTo(0);

                yield return new WaitForSeconds(.2f);

                ready.transform.localPosition = new Vector3(2000.0f, 0.0f, 0.0f);
                playButton.Play(true);
                backButton.Play(false);
                nextButton.Play(false);
                leftPanel.Play(true);
                rightPanel.Play(true);
                login_SelectRole.Play(true);
                ready_titilePanel.transform.localPosition = new Vector3(2000.0f, 0.0f, 0.0f);
                cameraController.SlideTo(0);
                prePage = 0;
                StartCoroutine(Clik());
                break;
            case 1:
                if(prePage == 2)
                {
                    selectAllyPanel.GetComponent<UITweener>().Play(false);
                }
                yield return new WaitForSeconds(.2f);
                ready_titilePanel.transform.localPosition = Vector3.zero;
                camera_enemies_kind.SlideTo(0.5f);
                ready.transform.localPosition = Vector3.zero;
                ready_hero.transform.localPosition = new Vector3(2000.0f, 0.0f, 0.0f);
                prePage = 1;
                break;
            case 2:
                // On tutorial levels below 3, page 2 launches the level directly instead of
                // offering the ally choice.
                if(ll.isTutorial && levelManager.GetCurrentLevel() < 3){
                    ready.transform.localPosition = new Vector3(2000.0f, 0.0f, 0.0f);
                    backButton.Play(false);
                    nextButton.Play(false);
                    cameraController.SlideTo(0);
                    camera_enemies_kind.SlideTo(0);

                    yield return new WaitForSeconds(.3f);

                    ps.Play();
                    yield return new WaitForSeconds(.8f);
                    audio_source.PlayOneShot(transfer_gate);
                    yield return new WaitForSeconds(1.5f);
                    selectedHero.model.gameObject.SetActive(false);
                    yield return new WaitForSeconds(1);
                    // FillAllyPool must run before the scene change so the spawner and the Ally
                    // pool carry the chosen allies. The ready ids are saved for InitReady next
                    // time.
                    FillAllyPool();
                    heroesData.SetReadyAllyIds(selectedAllyPanel.selectedAlly);
                    heroesData.SetReadyAllyIds(selectedAllyPanel.selectedAlly);
                    Object.DontDestroyOnLoad(GameObject.Find("_EnemyPool"));
                    Object.DontDestroyOnLoad(GameObject.Find("_EnemySpawn"));
                    Object.DontDestroyOnLoad(GameObject.Find("_PlayerPool"));
                    Object.DontDestroyOnLoad(GameObject.Find("_PlayerSpawn"));
                    Object.DontDestroyOnLoad(GameObject.Find("Level_logic"));

                    TransformControl.Instance.TransformScene(GotoType.nextLevel, ll.Map_name);
                }else{
                    camera_enemies_kind.SlideTo(1);
                    selectAllyPanel.GetComponent<UITweener>().Play(true);
                    prePage = 2;
                }
                break;
            case 3:
                // Departure needs at least one selected ally. With none, nothing moves and page
                // stays at 3.
                if(selected_Allies.Count == 0) break;
                ready.transform.localPosition = new Vector3(2000.0f, 0.0f, 0.0f);
                backButton.Play(false);
                nextButton.Play(false);
                cameraController.SlideTo(0);

                yield return new WaitForSeconds(.3f);

                ps.Play();

                yield return new WaitForSeconds(.8f);
                audio_source.PlayOneShot(transfer_gate);
                yield return new WaitForSeconds(1.5f);
                selectedHero.model.gameObject.SetActive(false);
                yield return new WaitForSeconds(1);
                FillAllyPool();
                heroesData.SetReadyAllyIds(selectedAllyPanel.selectedAlly);
                heroesData.SetReadyAllyIds(selectedAllyPanel.selectedAlly);
                Object.DontDestroyOnLoad(GameObject.Find("_EnemyPool"));
                Object.DontDestroyOnLoad(GameObject.Find("_EnemySpawn"));
                Object.DontDestroyOnLoad(GameObject.Find("_PlayerPool"));
                Object.DontDestroyOnLoad(GameObject.Find("_PlayerSpawn"));
                Object.DontDestroyOnLoad(GameObject.Find("Level_logic"));

                TransformControl.Instance.TransformScene(GotoType.nextLevel, ll.Map_name);
                break;
        }
        prePage = page;
        btn_next_coll.enabled = true;
        btn_play_coll.enabled = true;
        btn_next_coll.enabled = true;
    }

    /// <summary>
    /// Registers each enemy prefab once. Its preload count is the largest number it has in any
    /// single wave entry, not the total across waves. Example: prefab A with 5 in wave 1 and 8 in
    /// wave 2 preloads 8.
    /// </summary>
    private void FillEnemyPool()
    {
        Dictionary<Transform, int> maxCountByPrefab = new Dictionary<Transform, int>();

        EnemySpawner enemySpawner = GameObject.Find ("_EnemySpawn").GetComponent<EnemySpawner> ();
        for(int i = 0; i < enemySpawner.waves.Length; i++)
        {
            EnemyWave wave = enemySpawner.waves[i];
            for(int j = 0; j < wave.enemies.Length; j++)
            {
                EnemyLevelAndPrefab item = wave.enemies[j];
                if(!maxCountByPrefab.ContainsKey(item.tran)){
                    maxCountByPrefab.Add(item.tran, item.number);
                }else if(maxCountByPrefab[item.tran] < item.number)
                {
                    maxCountByPrefab[item.tran] = item.number;
                }
            }
        }

        foreach(KeyValuePair<Transform, int> kv in maxCountByPrefab)
        {
            PrefabPool pp = new PrefabPool(kv.Key);
            pp.preloadAmount = kv.Value;
            PoolManager.Pools["Enemy"].CreatePrefabPool(pp);
        }
    }

    /// <summary>
    /// Builds a row of copies of every prefab in the Enemy pool for the enemy preview. The gallery
    /// is emptied and reset to x 6 first, so a rebuild after ChangeSlotId starts clean.
    /// </summary>
    private void ShowEnemiesKind()
    {
        GameObject gallery = GameObject.Find("Gallery");
        gallery.transform.localPosition = new Vector3 (6.0f , 0.0f, 0.0f);
        foreach (Transform child in gallery.transform)
        {
            Destroy (child.gameObject);
        }

        PrefabsDict enemy_kind_list = PoolManager.Pools["Enemy"].prefabs;
        float x = 0;
        foreach(KeyValuePair<string, Transform> kv in enemy_kind_list){
            EnemyController ec = kv.Value.GetComponent<EnemyController>();
            // The prefab's controller is enabled before cloning, and then the clone's own
            // controller is disabled.
            ec.enabled = true;
            // clone the enemy kind
            Transform enemy_kind_clone = Instantiate(kv.Value) as Transform;
            enemy_kind_clone.GetComponent<EnemyController>().enabled = false;
            // add name
            Transform nameClone = Instantiate(enemyNamePrefab) as Transform;
            nameClone.parent = enemy_kind_clone;
            nameClone.localPosition = new Vector3(0, -0.2f, 0);
            nameClone.localScale = new Vector3(0.2f, 0.2f, 1);
            // Boss prefabs are labelled "BOSS" instead of by name.
            if(ec.isBOSS){
                nameClone.GetComponent<UILabel>().text = "BOSS" ;
            }else{
                nameClone.GetComponent<UILabel>().text = ec.name;
            }

            enemy_kind_clone.parent = gallery.transform;
            enemy_kind_clone.localScale = Vector3.one;
            enemy_kind_clone.localEulerAngles = new Vector3(0,90,0);
            // Each copy takes twice its radius of room before its centre and again after it. Radii
            // 0.5 then 1 put the first copy at x 1 and the second at x 4, ending with x at 6. The
            // gallery then shifts left by x/2, from 6 to 3.
            x += kv.Value.GetComponent<NavMeshAgent>().radius * 2;
            enemy_kind_clone.localPosition = new Vector3(x,0,0);
            x += kv.Value.GetComponent<NavMeshAgent>().radius * 2;

            enemy_kind_clone.gameObject.layer = 8;
        }

        gallery.transform.localPosition = new Vector3 (gallery.transform.localPosition.x - x / 2 , gallery.transform.localPosition.y , gallery.transform.localPosition.z) ;
    }

    /// <summary>
    /// Writes each chosen ally's current health and damage into the loaded prefab's EnemyController
    /// before pooling, so every spawned copy starts with those values. Each pool preloads 20.
    /// </summary>
    private void FillAllyPool()
    {
        // fill select ally
        for(int i = 0; i < selected_Allies.Count; i++)
        {
            Ally ally = selected_Allies[i] as Ally;
            GameObject allyPrefab = Resources.Load("Ally/" + ally.prefab_name) as GameObject;
            EnemyController ec = allyPrefab.GetComponent<EnemyController>();
            ec.maxLife = ally.GetCurrentLevelInfo().health;
            ec.baseDamage = ally.GetCurrentLevelInfo().damage;
            Transform tran = allyPrefab.transform;
            PrefabPool pp = new PrefabPool(tran);
            pp.preloadAmount = 20;
            PoolManager.Pools["Ally"].CreatePrefabPool(pp);
            // Positions 0 to 3 fill spawner slots 1 to 4 with the prefab, cost, cooldown and icon.
            // A fifth choice would be pooled but not given a slot.
            if(i == 0)
            {
                ally_spawner.ally1 = tran;
                ally_spawner.gold1 = ally.gold;
                ally_spawner.f1cd = ally.cd;
                ally_spawner.f1t = ally.runing_icon;
            }else if(i == 1)
            {
                ally_spawner.ally2 = tran;
                ally_spawner.gold2 = ally.gold;
                ally_spawner.f2cd = ally.cd;
                ally_spawner.f2t = ally.runing_icon;
            }else if(i == 2)
            {
                ally_spawner.ally3 = tran;
                ally_spawner.gold3 = ally.gold;
                ally_spawner.f3cd = ally.cd;
                ally_spawner.f3t = ally.runing_icon;
            }else if(i == 3)
            {
                ally_spawner.ally4 = tran;
                ally_spawner.gold4 = ally.gold;
                ally_spawner.f4cd = ally.cd;
                ally_spawner.f4t = ally.runing_icon;
            }
        }

        // On SaveAlly levels, the ally that unlocks on this level is placed as a display copy. Its
        // gameplay components are removed, it and its direct children are retagged GUI on layer 0,
        // and it is parented to the level logic as wait_save_ally. Only the first matching ally is
        // used.
        if(ll.level_type == Level_Type.SaveAlly)
        {
            foreach(Ally ally in allyData.allies)
            {
                if(ally.unlock_level == levelManager.GetCurrentLevel())
                {
                    var allyPrefab = Resources.Load("Ally/" + ally.prefab_name);
                    GameObject savedAlly = Instantiate(allyPrefab) as GameObject;
                    Destroy(savedAlly.GetComponent<EnemyController>());
                    Destroy(savedAlly.GetComponent<Collider>());
                    Destroy(savedAlly.GetComponent<MecanimEventEmitter>());
                    Destroy(savedAlly.GetComponent<Rigidbody>());
                    Destroy(savedAlly.GetComponent<NavMeshAgent>());
                    savedAlly.tag = "GUI";
                    savedAlly.layer = 0;
                    foreach(Transform child in savedAlly.transform)
                    {
                        child.gameObject.tag = "GUI";
                        child.gameObject.layer = 0;
                        Destroy(child.GetComponent<AttackSensor>());
                        Destroy(child.GetComponent<AttackRange>());
                    }
                    savedAlly.transform.parent = ll.transform;
                    ll.wait_save_ally = savedAlly.transform;
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Adds an ally to the first free ready slot and greys its icon in the select list. Nothing
    /// changes when the id is unknown, the ally is already in a slot, or the used slots have
    /// reached slotNum.
    /// </summary>
    public void Ready_SelectAlly(int id)
    {
        prompt.Next();
        Ally ally = null;
        for(int i = 0; i < allies.Length; i++)
        {
            if(allies[i].id == id)
            {
                ally = allies[i];
                break;
            }
        }
        if(ally == null)
            return;
        // check can select
        int usedSlotCount = 0;
        for(int i = 0; i < selectedAllyPanel.items.Length; i++)
        {
            if(selectedAllyPanel.selectedAlly[i] == ally.id)
            {
                // have selected this
                return;
            }
            if(selectedAllyPanel.items[i].used)
            {
                usedSlotCount++;
            }
        }

        if(usedSlotCount >= selectedAllyPanel.slotNum){
            return;
        }

        foreach(AllyItem ai in selectAllyItems)
        {
            if(ai.gameObject.activeSelf && ai.id == ally.id)
            {
                ai.GetComponentInChildren<UITexture>().color = Color.gray;
                break;
            }
        }

        for(int i = 0; i < selectedAllyPanel.items.Length; i++)
        {
            if(!selectedAllyPanel.items[i].used)
            {
                selected_Allies.Add(ally);
                selectedAllyPanel.items[i].icon.mainTexture = ally.icon;
                selectedAllyPanel.items[i].used = true;
                selectedAllyPanel.selectedAlly[i] = ally.id;
                selectedAllyPanel.items[i].btn_remove.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Empties slot id and turns the ally's list icon white again. One pass then pulls each used
    /// slot left into the gap before it, keeping the slots packed. With [A, empty, C, D], step i=1
    /// gives [A, C, empty, D] and step i=2 gives [A, C, D, empty].
    /// </summary>
    public void Ready_AllyRemove(int id){
        if(selectedAllyPanel.items[id].used)
        {
            // update ally select pannel
            foreach(AllyItem ai in selectAllyItems)
            {
                if(ai.id == selectedAllyPanel.selectedAlly[id])
                {
                    ai.GetComponentInChildren<UITexture>().color = Color.white;
                    break;
                }
            }

            selectedAllyPanel.items[id].icon.mainTexture = selectedAllyPanel.border;
            selectedAllyPanel.items[id].used = false;
            selectedAllyPanel.selectedAlly[id] = -1;
            // selected_Allies is trimmed by slot index, so its order must match the slots.
            selected_Allies.Remove(selected_Allies[id]);
            selectedAllyPanel.items[id].btn_remove.SetActive(false);
        }

        // update selected ally

        for(int i = 0; i < selectedAllyPanel.items.Length - 1; i++)
        {
            if(!selectedAllyPanel.items[i].used)
            {
                if(selectedAllyPanel.items[i + 1].used)
                {
                    selectedAllyPanel.items[i].icon.mainTexture = selectedAllyPanel.items[i+1].icon.mainTexture;
                    selectedAllyPanel.items[i].used = true;
                    selectedAllyPanel.selectedAlly[i] = selectedAllyPanel.selectedAlly[i + 1];
                    selectedAllyPanel.items[i].btn_remove.SetActive(true);
                    selectedAllyPanel.items[i+1].used = false;
                    selectedAllyPanel.items[i+1].icon.mainTexture = selectedAllyPanel.border;
                    selectedAllyPanel.selectedAlly[i + 1] = -1;
                    selectedAllyPanel.items[i + 1].btn_remove.SetActive(false);
                }
            }
        }
    }

    public UITweener login_SelectRole;
    public UITweener lLogin;
    public UITweener rLogin;
    public TweenAlpha logo_alpha;
    public TweenPosition logo_position;

    public UITweener topBar;
    public UITweener returnButton;
    public UITweener moneyAndGem;
    public UITweener bottomButton;

    public UITweener shop;
    public UITweener heroPanel;
    public UICheckbox btn_hero;
    public UITweener barrackPanel;
    public UICheckbox btn_barrack;
    public GameObject nextPanel;

    public GameObject btn_store;
    public GameObject login_store;
    public GameObject btn_return;

    public UITweener SelectRole_L;
    public UITweener SelectRole_R;
    public UITweener CR_Return;
    public UITweener SelectRole;
    public UITweener SH_Return;

    public void ShowMain()
    {
        lLogin.Play(true);
        rLogin.Play(true);
        login_SelectRole.Play(true);
        playButton.Play(true);
    }

    public void ShowBarAndButton()
    {
        topBar.Play(true);
        returnButton.Play(true);
        moneyAndGem.Play(true);
        bottomButton.Play(true);
    }

    /// <summary>
    /// The camera slides to position 1, the same position as the barrack.
    /// </summary>
    public void ShowShop()
    {
        ShowBarAndButton();
        shop.Play(true);
        cameraController.SlideTo(1);
    }

    public void ShowHero()
    {
        btn_hero.isChecked = true;
        heroPanel.Play(true);
        ShowBarAndButton();
        cameraController.SlideTo(0.5f);
    }

    public void ShowBarrack()
    {
        btn_barrack.isChecked = true;
        barrackPanel.Play(true);
        ShowBarAndButton();
        cameraController.SlideTo(1);
    }

    /// <summary>
    /// Starts the ready flow at the next page and brings in the back and next buttons.
    /// </summary>
    public void ShowNext()
    {
        Next();
        backButton.Play(true);
        nextButton.Play(true);
    }

    /// <summary>
    /// Selects the store tab and closes the hero picker. It then plays forward every button tween
    /// on the return controls and on the login store button.
    /// </summary>
    public void ShowStore()
    {
        btn_store.GetComponent<UICheckbox>().isChecked = true;
        SelectHero_Close();
        UIButtonTween[] sh_return_tweens = sh_return.GetComponents<UIButtonTween>();
        foreach(UIButtonTween ut in sh_return_tweens)
        {
            ut.Play(true);
        }
        UIButtonTween[] cr_return_tweens = CR_Return.GetComponentsInChildren<UIButtonTween>();
        foreach(UIButtonTween ut in cr_return_tweens)
        {
            ut.Play(true);
        }
        UIButtonTween[] btn_return_tweens = btn_return.GetComponentsInChildren<UIButtonTween>();
        foreach(UIButtonTween ut in btn_return_tweens)
        {
            ut.Play(true);
        }
        UIButtonTween[] login_store_tweens = login_store.GetComponents<UIButtonTween>();
        foreach(UIButtonTween ut in login_store_tweens)
        {
            ut.Play(true);
        }
    }

    /// <summary>
    /// Records which slot a new role will go into, then brings in the hero picker and hides the
    /// select-role panels.
    /// </summary>
    public void SelectHeroPanel(int slotId)
    {
        tmp_slotId = slotId;
        heroUiPanel.transform.parent.GetComponent<TweenPosition>().Play(true);
        SelectRole_L.Play(false);
        SelectRole_R.Play(false);
        CR_Return.Play(false);
        SelectRole.Play(false);
        SH_Return.Play(true);
        hero_introduce_tween.Reset();
    }

    private int selectHeroId;

    /// <summary>
    /// Fills the hero introduction. Skill icons and texts come from skills 0, 1, 2, 4 and 5, so the
    /// hero needs at least six skills. The icon and text then animate in on 0.3 second steps.
    /// </summary>
    public IEnumerator SelectHero(UITexture heroIcon, int heroId)
    {
        selectHeroId = heroId;
        Hero hero = heroesData.GetHeroById(selectHeroId);
        
        hero_introduce.skill1_icon.mainTexture = hero.skills[0].icon;
        hero_introduce.skill2_icon.mainTexture = hero.skills[1].icon;
        hero_introduce.skill3_icon.mainTexture = hero.skills[2].icon;
        hero_introduce.skill4_icon.mainTexture = hero.skills[4].icon;
        hero_introduce.skill5_icon.mainTexture = hero.skills[5].icon;

        hero_introduce.skill1_desc.text = Localization.Localize("Hero" + heroId + "Skill0_d");
        hero_introduce.skill2_desc.text = Localization.Localize("Hero" + heroId + "Skill1_d");
        hero_introduce.skill3_desc.text = Localization.Localize("Hero" + heroId + "Skill2_d");
        hero_introduce.skill4_desc.text = Localization.Localize("Hero" + heroId + "Skill4_d");
        hero_introduce.skill5_desc.text = Localization.Localize("Hero" + heroId + "Skill5_d");

        // Each description longer than 70 characters is cut to its first 70 characters followed by
        // "...".
        hero_introduce.skill1_desc.text = (hero_introduce.skill1_desc.text.Length > 70 ? (hero_introduce.skill1_desc.text.Substring(0, 70) + "...") : hero_introduce.skill1_desc.text);
        hero_introduce.skill2_desc.text = (hero_introduce.skill2_desc.text.Length > 70 ? (hero_introduce.skill2_desc.text.Substring(0, 70) + "...") : hero_introduce.skill2_desc.text);
        hero_introduce.skill3_desc.text = (hero_introduce.skill3_desc.text.Length > 70 ? (hero_introduce.skill3_desc.text.Substring(0, 70) + "...") : hero_introduce.skill3_desc.text);
        hero_introduce.skill4_desc.text = (hero_introduce.skill4_desc.text.Length > 70 ? (hero_introduce.skill4_desc.text.Substring(0, 70) + "...") : hero_introduce.skill4_desc.text);
        hero_introduce.skill5_desc.text = (hero_introduce.skill5_desc.text.Length > 70 ? (hero_introduce.skill5_desc.text.Substring(0, 70) + "...") : hero_introduce.skill5_desc.text);
        hero_introduce.introduce.text = Localization.Localize(hero.desc);

        if(hero.GetStatus() == 0)
        {
            hero_introduce.btn_select.SetActive(false);
            // A locked hero shows the unlock button only when InitStore has given it a price
            // string.
            if(string.IsNullOrEmpty(hero.hirePrice)){
                hero_introduce.btn_unlock.SetActive(false);
            }
            else
            {
                hero_introduce.btn_unlock.SetActive(true);
                hero_introduce.price.text = hero.hirePrice;
            }

        }else{
            hero_introduce.btn_select.SetActive(true);
            hero_introduce.btn_unlock.SetActive(false);
        }
        hero_icon.GetComponent<TweenAlpha>().Reset();
        hero_icon.GetComponent<TweenPosition>().Reset();
        hero_introduce_tween.gameObject.SetActive(true);
        hero_introduce_tween.Reset();
        heroUiPanel.GetComponent<TweenAlpha>().Play(true);
        yield return new WaitForSeconds(.3f);
        hero_icon.gameObject.SetActive(true);
        hero_icon.material = heroIcon.material;
        hero_icon.MakePixelPerfect();
        hero_icon.GetComponent<TweenAlpha>().Play(true);
        yield return new WaitForSeconds(.3f);
        hero_icon.GetComponent<TweenPosition>().Play(true);
        yield return new WaitForSeconds(.3f);
        hero_introduce_tween.Play(true);
    }

    public void SelectHero_Close()
    {
        hero_icon.gameObject.SetActive(false);
        hero_icon.GetComponent<TweenPosition>().Reset();
        hero_introduce_tween.Reset();
        hero_icon.GetComponent<TweenAlpha>().Reset();
        heroUiPanel.GetComponent<TweenAlpha>().Play(false);
    }

    public GameObject RoleNamePanel;
    public UIInput roleName;
    public GameObject sh_return;

    public GameObject confirm_panel;

    public GameObject message_panel;

    /// <summary>
    /// For a locked hero with a store item, this starts the purchase, which onPurchased completes.
    /// For an unlocked hero, it opens the name panel by sliding it to x 0 and showing the mask.
    /// </summary>
    public void UnlockOrInputRoleName()
    {
        Hero hero = heroesData.GetHeroById(selectHeroId);
        if(hero.GetStatus() == 0)
        {
            if(hero.item != null)
            {
                Purchase(hero.item);
            }
        }else{
            RoleNamePanel.transform.localPosition = new Vector3(0, RoleNamePanel.transform.localPosition.y, RoleNamePanel.transform.localPosition.z);
            ShowMask();
        }
        UpdateMoney();
    }

    /// <summary>
    /// Slides the name panel back to x 1024 and lowers the mask count by one.
    /// </summary>
    public void InputRoleNameClose()
    {
        RoleNamePanel.transform.localPosition = new Vector3(1024, RoleNamePanel.transform.localPosition.y, RoleNamePanel.transform.localPosition.z);
        HideMask();
    }

    /// <summary>
    /// Needs a non-empty name. The role goes into tmp_slotId. When an active slot already exists,
    /// the new slot's current level is set to 4; the first role's level is left as it is.
    /// </summary>
    public void CreateRole()
    {
        if(roleName.text.Length != 0)
        {
            heroId = selectHeroId;
            if(slot_m.GetSlotId() != -1)
            {
                slot_m.SetSlotId(tmp_slotId);
                levelManager.SetCurrentLevel(4);
            }else{
                slot_m.SetSlotId(tmp_slotId);
            }

            slot_m.SetName(roleName.text);
            slot_m.SetHeroId(selectHeroId);
            heroUiPanel.transform.parent.transform.localPosition = new Vector3(2000.0f, 0.0f, 0.0f);
            InputRoleNameClose();
            SelectHero_Close();
            selectedHero = heroesData.GetHeroById(selectHeroId);
            InitSlotList();
            // ChangeSlotId reloads the level scene for the new slot and rebuilds the menus from
            // it.
            StartCoroutine(ChangeSlotId());
            UIButtonTween[] sh_return_tweens = sh_return.GetComponents<UIButtonTween>();
            foreach(UIButtonTween ut in sh_return_tweens)
            {
                ut.Play(true);
            }
            UIButtonTween[] cr_return_tweens = CR_Return.GetComponentsInChildren<UIButtonTween>();
            Debug.Log("cr_uts length:" + cr_return_tweens.Length);
            foreach(UIButtonTween ut in cr_return_tweens)
            {
                ut.Play(true);
            }
        }
    }

    /// <summary>
    /// The first role always goes into slot 0. The picker opens with the select-role panels hidden.
    /// </summary>
    public void FirstLoginGame()
    {
        tmp_slotId = 0;
        heroUiPanel.transform.parent.GetComponent<TweenPosition>().Play(true);
        SelectRole_L.Play(false);
        SelectRole_R.Play(false);
        SelectRole.Play(false);
    }
    /// <summary>
    /// The waiting panel and the mask stay up until onPurchased or onFailed hides them.
    /// </summary>
    public void Purchase(PurchasableItem item)
    {
        waiting_shopping_panel.SetActive(true);
        ShowMask();
        Unibiller.initiatePurchase (item);
    }

    /// <summary>
    /// The handlers are added here and removed in OnDisable, so a disabled menu gets no purchase
    /// callbacks and re-enabling does not add them twice.
    /// </summary>
    void OnEnable()
    {
        // listen to transaction events
        Chartboost.CBBinding.init();
        Unibiller.onTransactionsRestored += onTransactionsRestored;
        Unibiller.onPurchaseCancelled += onCancelled;
        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseComplete += onPurchased;
    }
    
    void OnDisable()
    {
        // stop listening to transaction events
        Unibiller.onTransactionsRestored -= onTransactionsRestored;
        Unibiller.onPurchaseCancelled -= onCancelled;
        Unibiller.onPurchaseFailed -= onFailed;
        Unibiller.onPurchaseComplete -= onPurchased;
    }
    
    void onTransactionsRestored (bool success) {
        RetrievPurcheseHis();
        Debug.Log ("Transactions restored.");
    }

    void onPurchased (PurchasableItem item)
    {
        Debug.Log ("Purchase OK: " + item.Id);
        Debug.Log (string.Format ("{0} has now been purchased {1} times.", item.name, Unibiller.GetPurchaseCount (item)));

        Hero hero = null;
        // The two hero unlock items set hero 2 or hero 3 to unlocked and slide the name panel in.
        // Any other item counts as currency and refreshes the money display.
        if(item.Id == "com.galledex.demonrock.paladin_1")
        {
            hero = heroesData.GetHeroById(2);
            hero.SetStatus(1);
            RoleNamePanel.transform.localPosition = new Vector3(0, RoleNamePanel.transform.localPosition.y, RoleNamePanel.transform.localPosition.z);
        }else if(item.Id == "com.galledex.demonrock.sorceress_1")
        {
            hero = heroesData.GetHeroById(3);
            hero.SetStatus(1);
            RoleNamePanel.transform.localPosition = new Vector3(0, RoleNamePanel.transform.localPosition.y, RoleNamePanel.transform.localPosition.z);
        }else
        {
            UpdateMoney();
        }
        waiting_shopping_panel.SetActive(false);
        HideMask();
    }
    
    void onCancelled (PurchasableItem item)
    {
        Debug.Log ("Purchase cancelled: " + item.Id);
    }
    
    void onFailed (PurchasableItem item)
    {
        Debug.Log ("Purchase failed: " + item.Id);
        waiting_shopping_panel.SetActive(false);
        HideMask();
    }

    /// <summary>
    /// Returns early unless InitUnibill reports SUCCESS. In that case heroes 2 and 3 get no item or
    /// hire price, and SelectHero hides their unlock button.
    /// </summary>
    private void InitStore()
    {
        if(init_unibill.unibill_state != UnibillState.SUCCESS)
            return;
        items = Unibiller.AllPurchasableItems;
        int i = 0;
        PurchasableItem[] unLockHero = new PurchasableItem[2];
        // The two unlock items are attached to heroes 2 and 3 together with their localized price
        // strings.
        unLockHero[0] = Unibiller.GetPurchasableItemById("com.galledex.demonrock.paladin_1");
        unLockHero[1] = Unibiller.GetPurchasableItemById("com.galledex.demonrock.sorceress_1");

        Hero heroo = heroesData.GetHeroById(2);
        heroo.item = unLockHero[0];
        heroo.hirePrice = unLockHero[0].localizedPriceString;
        heroo = heroesData.GetHeroById(3);
        heroo.item = unLockHero[1];
        heroo.hirePrice = unLockHero[1].localizedPriceString;

        foreach(PurchasableItem item in items)
        {
            // The first word is the text before the first space in the item name. Items whose
            // first word is "Unlock" get no store entry.
            if(item.name.Substring(0, item.name.IndexOf(' ')) == "Unlock")
                continue;
            Debug.Log("purchasable id:" + item.Id);
            Debug.Log("purchasable name:" + item.name);
            Debug.Log("purchasable Type:" + item.PurchaseType);
            Debug.Log("purchasable Desc:" + item.localizedDescription);
            Debug.Log("purchasable price:" + item.localizedPrice);
            Debug.Log("purchasable price:" + item.localizedPriceString);
            Debug.Log("purchasable title:" + item.localizedTitle);
            GameObject gold = Instantiate(prefab_gold) as GameObject;
            // Entries are numbered in creation order so that their names differ.
            gold.name = gold.name + i++;
            gold.transform.parent = gold_parent;
            gold.transform.localScale = new Vector3(1, 1, 1);
            GoldItem gi = gold.GetComponent<GoldItem>();
            gi.title.text = item.localizedTitle;
            gi.price.text = item.localizedPriceString;
            gi.item = item;
        }
        gold_parent.GetComponent<UIGrid>().Reposition();
    }

    public GameObject credites_panel;

    public void ShowCredits()
    {
        credites_panel.SetActive(true);
        ShowMask();
        // The tween is reset before Play so the credits start from the beginning each time.
        credites_panel.GetComponentInChildren<UITweener>().Reset();
        credites_panel.GetComponentInChildren<UITweener>().Play(true);
    }
    
    public void HideCreadits()
    {
        credites_panel.SetActive(false);
        HideMask();
    }
        
    IEnumerator Clik()
    {
        // Waits one frame, then requests and shows a tablet ad through OpenClikManager.
        yield return 0;
        OpenClikManager.instance.Request(OpenClikManager.AdType.tablet);
        OpenClikManager.instance.Show(OpenClikManager.AdType.tablet);
        
    }
    
    void HideClik()
    {
        OpenClikManager.instance.Hide();
    }

    public void Restore()
    {
        // The result arrives through onTransactionsRestored, which reads the purchase counts
        // again.
        Unibiller.restoreTransactions();
    }

    public void RetrievPurcheseHis()
    {
        int num = Unibiller.GetPurchaseCount("com.galledex.demonrock.paladin_1");
        Debug.Log(num);
        // Any purchase count other than zero for a hero unlock item unlocks hero 2 or hero 3. The
        // hero list is redrawn at the end.
        if(num != 0){
            heroesData.GetHeroById(2).SetStatus(1);
        }

        num = Unibiller.GetPurchaseCount("com.galledex.demonrock.sorceress_1");
        Debug.Log(num);
        if(num != 0){
            heroesData.GetHeroById(3).SetStatus(1);
        }

        UpdateHeroesUI();
    }
}
