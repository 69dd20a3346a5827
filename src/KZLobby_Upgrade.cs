/*
 * Draws the equipment screen: the character portrait, the equipped sprites, base stats beside item
 * bonuses, and one ItemUISet card for each equipped slot. UpdateItemInfo runs this and sends every
 * card through ItemUI_InfoSetting. That same method also draws inventory cards when isInven is
 * true, as KZInventory uses it. ItemUI_InfoSetting fills the stars, name color, name, stat line
 * and skills, then sets the buttons. In inventory mode it uses InvenSellTypeCheck and
 * InvenButtonCheck, and in equip mode EnchantMaxCheck followed by EvolutionCheck. It reads
 * base-class state (_playerData, _character, _stat and the equipped item fields), so GetPlayerData
 * must fill that state first.
 */
using System;
using UnityEngine;

/// <summary>
/// 강화
/// </summary>
[Serializable]
public class KZLobby_Upgrade : KZLobby_Base
{
    public UISprite head;
    public Transform player;
    public SpriteRenderer playerHelmet;
    public SpriteRenderer playerArmor;
    public SpriteRenderer playerWeapon;

    public UILabel attLabel;
    public UILabel conLabel;
    public UILabel defLabel;
    public UILabel invenTitelLabel;

    public UILabel attPlayer;
    public UILabel conPlayer;
    public UILabel defPlayer;
    public UILabel attItem;
    public UILabel conItem;
    public UILabel defItem;

    /// <summary>
    /// One card per equipped slot, filled in equip mode. An artifact card's elements are hidden
    /// while its slot is empty.
    /// </summary>
    public ItemUISet sword;
    public ItemUISet helmet;
    public ItemUISet armor;
    public ItemUISet artifact1;
    public ItemUISet artifact2;

    /// <summary>
    /// Written only while KZTutorialLobby.isTutorial is set. tuto5Price copies the enchant price
    /// shown in EvolutionCheck.
    /// </summary>
    public UILabel tuto3Label;
    public UILabel tuto5Label;
    public UILabel tuto5Price;

    /// <summary>
    /// 시작 세팅
    /// </summary>
    public override void Init()
    {
        Close();
    }

    /// <summary>
    /// 시작
    /// </summary>
    public override void Start()
    {
        // Start does nothing beyond this refresh. UpdateItemInfo is public, so the whole screen
        // can be redrawn again later.
        UpdateItemInfo();
    }

    public void UpdateItemInfo()
    {
        //★ LOG ☆
        KZPause._instance.CallBackProcess(LOBBY_TYPE.UPGRADE);
        //★ LOG ☆

        GetPlayerData();

        // When player data is missing, nothing on the panel changes, although the KZPause call
        // above has already run.
        if (_playerData != null)
        {
            //head
            if (_playerData.PlayerCharacterType == enumKZCHARACTER.ZIG)
                head.spriteName = "profile_zig";
            else
                head.spriteName = "profile_zag";

            player.gameObject.SetActive(true);
                        
            // The equipped sprites are found by item code in ZGDataContainer.
            playerHelmet.sprite = ZGDataContainer.GetSprite(_helmet.Code);
            playerArmor.sprite = ZGDataContainer.GetSprite(_armor.Code);
            playerWeapon.sprite = ZGDataContainer.GetSprite(_weapon.Code);

            attLabel.text = ZGLocalize.Text("ID_ATT");
            conLabel.text = ZGLocalize.Text("ID_CON");
            defLabel.text = ZGLocalize.Text("ID_DEF");
            invenTitelLabel.text = ZGLocalize.Text("ID_INVENTORY");

            // The base value comes from the level, and the bonus label shows the total minus that
            // base. For example, a level base attack of 10 and TotalAttack of 25 give "10" and "+
            // 15". HP and defence are worked out the same way.
            attPlayer.text = KZCalculation.GetPlayerAtt(_stat.LEVEL).ToString();
            attItem.text = "+ " + (_character.TotalAttack() - KZCalculation.GetPlayerAtt(_stat.LEVEL));
            conPlayer.text = KZCalculation.GetPlayerHP(_stat.LEVEL).ToString();
            conItem.text = "+ " + (_character.MaxHP - KZCalculation.GetPlayerHP(_stat.LEVEL));
            defPlayer.text = KZCalculation.GetPlayerDef(_stat.LEVEL).ToString();
            defItem.text = "+ " + (_character.TotalDefence() - KZCalculation.GetPlayerDef(_stat.LEVEL));

            //UI_InfoSetting
            ItemUI_InfoSetting(sword, _weapon, _weaponDBData);
            // Weapon, helmet and armor cards are always drawn in equip mode, because isInven
            // defaults to false.
            ItemUI_InfoSetting(helmet, _helmet, _helmetDBData);
            ItemUI_InfoSetting(armor, _armor, _armorDBData);

            //Artifact
            if (string.IsNullOrEmpty(_artifact1.Code))
                ArtifactDisable(artifact1, false);
            else
            {
                // The elements are turned back on before the card is filled, because a card hidden
                // earlier would otherwise stay hidden.
                ArtifactDisable(artifact1, true);
                ItemUI_InfoSetting(artifact1, _artifact1, _artifact1DBData);
            }
            if (string.IsNullOrEmpty(_artifact2.Code))
                ArtifactDisable(artifact2, false);
            else
            {
                ArtifactDisable(artifact2, true);
                ItemUI_InfoSetting(artifact2, _artifact2, _artifact2DBData);
            }
        }


    }


    /// <summary>
    /// 아이템 인벤토리 UI 세팅
    /// </summary>
    /// <param name="itemUI">The item UI.</param>
    /// <param name="itemData">아이템 Code</param>
    /// <param name="DBData">아이템 DB </param>
    public void ItemUI_InfoSetting(ItemUISet itemUI, KZSvItem itemData, ZGExcelData_Item DBData, bool isInven = false, bool isPurchased = false)
    {
        //RefreshUI Setting
        int maxGradeCount = 0;
        // Both grade values stay 0 when DBData is null, but then the whole method does nothing.
        int grade = 0;
        // These are filled only by the TYPE switch below and used only by InvenButtonCheck. An
        // artifact fills both, because it can sit in either artifact slot.
        string equippedCode = string.Empty;
        string equippedCode2 = string.Empty;

        // With no table data the card is left exactly as it was.
        if (DBData != null)
        {
            itemUI.Code.text = itemData.Code;
            itemUI.Sprite.spriteName = itemData.Code;

            //Grade별로 별 갯수 다르게 출력
            maxGradeCount = DBData.MAX_GRADE;
            grade = itemData.CurrentGrade;

            // The grade is capped at MAX_GRADE. Stars below MAX_GRADE are shown and the first
            // grade of them are filled. For example, MAX_GRADE 5 and CurrentGrade 2 show stars 0
            // to 4, with 0 and 1 filled and 2 to 4 empty. MAX_GRADE 3 and CurrentGrade 5 give
            // grade 3, so all three visible stars are filled.
            grade = Mathf.Min(grade, maxGradeCount);

            for (int i = 0; i < itemUI.GradeStar.Length; i++)
            {
                // Null star slots are skipped here, unlike in ArtifactDisable.
                if (itemUI.GradeStar[i] != null)
                {
                    if (i < maxGradeCount)
                        itemUI.GradeStar[i].gameObject.SetActive(true);
                    else
                        itemUI.GradeStar[i].gameObject.SetActive(false);


                    if (i < grade)
                        itemUI.GradeStar[i].GetComponent<UISprite>().spriteName = "stage_star";
                    else
                        itemUI.GradeStar[i].GetComponent<UISprite>().spriteName = "stage_star2";
                }
            }

            //Grade별 아이템, 아티팩트 네임
            Color color = Color.white;

            // The capped grade picks the name color. Grades 1 to 7 each have a case, and 0 or any
            // other value falls back to white.
            switch (grade)
            {
                case 1:
                    color = Color.white; //white30
                    break;
                case 2:
                    color = new Color(0.09f, 0.77f, 0.99f);  //Blue1B
                    break;
                case 3:
                    color = Color.yellow; //yellow4
                    break;
                case 4:
                    color = new Color(0.94f, 0.17f, 0.92f); // purple
                    break;
                case 5:
                    color = new Color(0.99f, 0.73f, 0.22f); // orange
                    break;
                case 6:
                    color = Color.green; // green4
                    break;
                case 7:
                    color = Color.red; //red4
                    break;
                default:
                    color = Color.white;
                    break;
            }

            itemUI.Name.GetComponent<UILabel>().color = color;
            //이름 & 강화 수치
            if (DBData.TYPE == "ARTIFACT")
            {
                // Artifacts show only the localized name. Other items get an enchant prefix, so
                // EnchantValue 3 gives "+3 " followed by the name. In both cases the item code is
                // the localization key.
                itemUI.Name.text = ZGLocalize.Text(itemUI.Code.text);
            }
            else
            {
                itemUI.Name.text = "+" + itemData.EnchantValue.ToString() + " " + ZGLocalize.Text(itemUI.Code.text);
            }

            //Stat
            string statPrefix = string.Empty;

            //무기,갑옷, 투구, 아티펙트
            switch (DBData.TYPE)
            {
                case "SWORD":
                    statPrefix = ZGLocalize.Text("ID_ATT");
                    equippedCode = KZLobby_Base._character.GetItem(enumKZItemType.WEAPON).Code; //무기
                    break;

                case "SPEAR":
                    statPrefix = ZGLocalize.Text("ID_ATT");
                    equippedCode = KZLobby_Base._character.GetItem(enumKZItemType.WEAPON).Code; //무기
                    break;

                case "HELMET":
                    statPrefix = ZGLocalize.Text("ID_CON");
                    equippedCode = KZLobby_Base._character.GetItem(enumKZItemType.HELMET).Code; //투구
                    break;

                case "ARMOR":
                    statPrefix = ZGLocalize.Text("ID_DEF");
                    equippedCode = KZLobby_Base._character.GetItem(enumKZItemType.ARMOR).Code; //갑옷
                    break;

                case "ARTIFACT":
                    statPrefix = string.Empty;
                    equippedCode = KZLobby_Base._character.GetItem(enumKZItemType.ARTIFACT1).Code; //아티펙트
                    equippedCode2 = KZLobby_Base._character.GetItem(enumKZItemType.ARTIFACT2).Code; //아티펙트2
                    break;
            }

            //스탯 출력
            if (isInven)
            {
                // Inventory cards put the label and the value together in StatValue, for example
                // "ATT + 12". Equip mode, further down, writes them to Stat and StatValue
                // separately.
                if (DBData.TYPE != "ARTIFACT")
                {
                    //아티팩트는 공격 방어력이 출력되지 않는다.
                    itemUI.StatValue.text = statPrefix + " + " + itemData.GetEquipValue();
                }
                else
                {//ARTIFACT
                    itemUI.StatValue.text = string.Empty;
                }

                //별갯수 부족에 대한 잠금 표시
                if (_character.totalGradeCount < itemData.Require_Star)
                {
                    // Locked when the character's total star count is below the item's
                    // Require_Star. The name is hidden and the table's REQUIRE_STAR is shown in
                    // its place.
                    itemUI.Name.gameObject.SetActive(false);
                    itemUI.Lock_BG.gameObject.SetActive(true);
                    itemUI.Lock_RequireStar.gameObject.SetActive(true);
                    itemUI.Lock_RequireStar.text = itemData.DBData.REQUIRE_STAR.ToString();
                }
                else
                {
                    itemUI.Name.gameObject.SetActive(true);

                    if (itemUI.Lock_BG != null)
                        itemUI.Lock_BG.gameObject.SetActive(false);
                    if (itemUI.Lock_RequireStar != null)
                        itemUI.Lock_RequireStar.gameObject.SetActive(false);
                }


                //구매한적 없는 아이템과 아티팩트 잠금 해제 효과
                if (!isPurchased)
                {
                    // For an item not yet bought, a code found in that category's KZItemUnlock
                    // list plays the unlock effect on the item sprite and sets the lobby flag for
                    // the category. Both happen only when a KZUIEffect instance exists, and the
                    // effect plays once for every matching list entry.
                    switch (DBData.TYPE)
                    {
                        case "SWORD":
                        case "SPEAR":
                            for (int i = 0; i < KZItemUnlock._instance._UnlockList_WP.Count; i++)
                            {
                                if (itemData.Code == KZItemUnlock._instance._UnlockList_WP[i].code)
                                {
                                    if (KZUIEffect.instance != null)
                                    {
                                        KZUIEffect.instance.ItemUnLock(itemUI.Sprite.transform);

                                        KZLobby_Base.kzlobby.isUnlockShow_WP = true;
                                    }
                                }
                            }
                            break;

                        case "HELMET":
                            for (int i = 0; i < KZItemUnlock._instance._UnlockList_HM.Count; i++)
                            {
                                if (itemData.Code == KZItemUnlock._instance._UnlockList_HM[i].code)
                                {
                                    if (KZUIEffect.instance != null)
                                    {
                                        KZUIEffect.instance.ItemUnLock(itemUI.Sprite.transform);

                                        KZLobby_Base.kzlobby.isUnlockShow_HM = true;
                                    }
                                }
                            }
                            break;

                        case "ARMOR":
                            for (int i = 0; i < KZItemUnlock._instance._UnlockList_AM.Count; i++)
                            {
                                if (itemData.Code == KZItemUnlock._instance._UnlockList_AM[i].code)
                                {
                                    if (KZUIEffect.instance != null)
                                    {
                                        KZUIEffect.instance.ItemUnLock(itemUI.Sprite.transform);

                                        KZLobby_Base.kzlobby.isUnlockShow_AM = true;
                                    }
                                }
                            }
                            break;

                        case "ARTIFACT":
                            for (int i = 0; i < KZItemUnlock._instance._UnlockList_AT.Count; i++)
                            {
                                if (itemData.Code == KZItemUnlock._instance._UnlockList_AT[i].code)
                                {
                                    if (KZUIEffect.instance != null)
                                    {
                                        KZUIEffect.instance.ItemUnLock(itemUI.Sprite.transform);

                                        KZLobby_Base.kzlobby.isUnlockShow_AT = true;
                                    }
                                }
                            }
                            break;
                    }
                }

            }
            else
            {//Inven 아닌곳
                // In equip mode an artifact's StatValue is not written here.
                itemUI.Stat.text = statPrefix;
                if (DBData.TYPE != "ARTIFACT")
                    itemUI.StatValue.text = itemData.GetEquipValue().ToString();
            }


            //스킬
            SkillUIHandling(itemUI.Skill1, itemUI.Skill1Value, DBData.SKILL1.ToString(), DBData.SKILL1_VALUE);
            SkillUIHandling(itemUI.Skill2, itemUI.Skill2Value, DBData.SKILL2.ToString(), DBData.SKILL2_VALUE);

            //버튼 UI 체크 Update()
            if (isInven)
            {
                // Sets the currency sprite and price first, then the buy/equip button state.
                InvenSellTypeCheck(itemUI, itemData, DBData);
                InvenButtonCheck(itemUI, itemData, equippedCode, equippedCode2);
            }
            else
            {
                // When the item is at enchant max, both buttons are hidden and the price shows
                // MAX. Only otherwise does EvolutionCheck choose between the enchant and evolution
                // button and set the price.
                if (!EnchantMaxCheck(itemUI, itemData))//true : Enchant가 max면 return
                    EvolutionCheck(itemUI, itemData);

                itemUI.ChangLabel.text = ZGLocalize.Text("ID_CHANGE");

                if (DBData.TYPE != "ARTIFACT")
                {
                    itemUI.EnchLabel.text = ZGLocalize.Text("ID_ENCHANT");
                    itemUI.EvolLabel.text = ZGLocalize.Text("ID_EVOLUTION");
                }
            }

            //튜토리얼 버튼 UI 세팅
            if (KZTutorialLobby.isTutorial)
            {
                // During the tutorial, inventory cards get a half-transparent dark background, and
                // equip mode fills the tutorial labels. Outside the tutorial, the background alpha
                // is reset to 0 wherever one exists.
                if (isInven)
                {
                    //튜토리얼 검정 배경으로
                    itemUI.TutorialBG.alpha = 0.5f;
                }
                else
                {
                    tuto3Label.text = ZGLocalize.Text("ID_CHANGE");
                    tuto5Label.text = ZGLocalize.Text("ID_ENCHANT");
                }
            }
            else if (itemUI.TutorialBG != null)
                itemUI.TutorialBG.alpha = 0f;

        }//DBData != null
    }

    /// <summary>
    /// 아이템 스킬 UI 정리 
    /// </summary>
    /// <param name="skUI">Sk union.</param>
    /// <param name="skUIValue">Sk union value.</param>
    /// <param name="skill">Skill.</param>
    /// <param name="value">Value.</param>
    private void SkillUIHandling(UILabel skUI, UILabel skUIValue, string skill, float value)
    {
        // Only skUI is null-checked, so skUIValue is expected to exist whenever skUI does.
        if (skUI == null) return;

        if (string.IsNullOrEmpty(skill))
        {
            skUI.gameObject.SetActive(false);
            skUIValue.gameObject.SetActive(false);
        }
        else
        {
            skUI.gameObject.SetActive(true);
            skUIValue.gameObject.SetActive(true);

            skUI.text = ZGLocalize.Text("ID_" + skill);
            // Shown as a percentage: a value of 0.25 becomes "25". "G7" keeps at most seven
            // significant digits.
            skUIValue.text = (value * 100).ToString("G7");
        }
    }



    /// <summary>
    /// 아티 팩트 Deactive
    /// </summary>
    /// <param name="item">Item.</param>
    private void ArtifactDisable(ItemUISet item, bool isActive = false)
    {
        // Every element except Price and the buttons is toggled. The change label text is reset
        // either way.
        item.Sprite.gameObject.SetActive(isActive);
        item.Name.gameObject.SetActive(isActive);
        item.Stat.gameObject.SetActive(isActive);
        item.StatValue.gameObject.SetActive(isActive);
        item.Skill1.gameObject.SetActive(isActive);
        item.Skill1Value.gameObject.SetActive(isActive);
        item.Skill2.gameObject.SetActive(isActive);
        item.Skill2Value.gameObject.SetActive(isActive);
        for (int i = 0; i < item.GradeStar.Length; i++)
        {
            item.GradeStar[i].gameObject.SetActive(isActive);
        }

        item.ChangLabel.text = ZGLocalize.Text("ID_CHANGE");
    }

    /// <summary>
    /// Enchant MAX CHECK
    /// </summary>
    /// <returns>true : max, false : no max.</returns>
    /// <param name="itemUI">Item screen user interface.</param>
    /// <param name="item">Item.</param>
    public bool EnchantMaxCheck(ItemUISet itemUI, KZSvItem item)
    {
        // An empty code returns false, so the caller goes on to EvolutionCheck. That method also
        // returns false for an empty code and leaves the buttons unchanged.
        if (string.IsNullOrEmpty(item.Code))
            return false;

        if (item.isEnchantMax())
        {
            itemUI.Button1.gameObject.SetActive(false);
            itemUI.Button2.gameObject.SetActive(false);
            itemUI.Price.text = ZGLocalize.Text("ID_MAX");
            return true;
        }
        return false;
    }

    public bool EvolutionCheck(ItemUISet itemUI, KZSvItem item)
    {
        if (string.IsNullOrEmpty(item.Code))
            return false;

        // If a button is missing, nothing is changed and false is returned.
        if (itemUI.Button1 == null || itemUI.Button2 == null)
            return false;

        if (item.isEvolution)
        {
            itemUI.Button1.gameObject.SetActive(false);
            itemUI.Button2.gameObject.SetActive(true);
            // The evolution price grows with grade: STONE 10, STONE_INC 5 and CurrentGrade 3 give
            // 10 + 5 × 2 = 20. CurrentGrade is used without the cap applied in ItemUI_InfoSetting.
            itemUI.Price.text = (item.DBData.STONE + (item.DBData.STONE_INC * (item.CurrentGrade - 1))).ToString();

            return true;
        }
        else
        {
            itemUI.Button1.gameObject.SetActive(true);
            itemUI.Button2.gameObject.SetActive(false);
            // The enchant price grows with the total enchant count: COIN 100, COIN_INC 20 and
            // EnchantValueTotal 4 give 180.
            itemUI.Price.text = (item.DBData.COIN + (item.DBData.COIN_INC * item.EnchantValueTotal)).ToString();

            if (KZTutorialLobby.isTutorial)
                tuto5Price.text = itemUI.Price.text;

            return false;
        }

    }

    /// <summary>
    /// INVEN BUY TYPE 표시
    /// </summary>
    /// <param name="itemUI">Item user interface.</param>
    /// <param name="itemData">Item data.</param>
    /// <param name="DBData">Dbdata.</param>
    private void InvenSellTypeCheck(ItemUISet itemUI, KZSvItem itemData, ZGExcelData_Item DBData)
    {
        // Known currency and piece codes map to the sprite of the same name, and any other
        // BUY_TYPE falls back to the COIN sprite. The price label always shows BUY_CNT.
        switch (DBData.BUY_TYPE)
        {
            case "COIN":
                itemUI.SellType.spriteName = "COIN";
                break;
            case "GEM":
                itemUI.SellType.spriteName = "GEM";
                break;
            case "STAR":
                itemUI.SellType.spriteName = "STAR";
                break;
            case "CASH":
                itemUI.SellType.spriteName = "CASH";
                break;

            case "WE01":
                itemUI.SellType.spriteName = "WE01";
                break;
            case "WE02":
                itemUI.SellType.spriteName = "WE02";
                break;
            case "WE03":
                itemUI.SellType.spriteName = "WE03";
                break;

            case "HE01":
                itemUI.SellType.spriteName = "HE01";
                break;
            case "HE02":
                itemUI.SellType.spriteName = "HE02";
                break;
            case "HE03":
                itemUI.SellType.spriteName = "HE03";
                break;

            case "AR01":
                itemUI.SellType.spriteName = "AR01";
                break;
            case "AR02":
                itemUI.SellType.spriteName = "AR02";
                break;
            case "AR03":
                itemUI.SellType.spriteName = "AR03";
                break;

            case "AT01":
                itemUI.SellType.spriteName = "AT01";
                break;
            case "AT02":
                itemUI.SellType.spriteName = "AT02";
                break;
            case "AT03":
                itemUI.SellType.spriteName = "AT03";
                break;

            case "ZERO":
                itemUI.SellType.spriteName = "ZERO";
                break;

            default:
                itemUI.SellType.spriteName = "COIN";
                break;
        }

        itemUI.Price.text = DBData.BUY_CNT.ToString();
    }
    /// <summary>
    ///INVEN 구매 버튼 체크
    /// </summary>
    /// <param name="itemUI">Item user interface.</param>
    /// <param name="itemData">Item data.</param>
    /// <param name="equippedCode1">Equipped code1.</param>
    /// <param name="equippedCode2">Equipped code2.</param>
    private void InvenButtonCheck(ItemUISet itemUI, KZSvItem itemData, string equippedCode1, string equippedCode2)
    {
        //Inven 버튼 체크
        if (itemData.isBuy)
        {
            // An item counts as equipped if its code matches either equipped code; equippedCode2
            // is empty for non-artifacts. ButtonStep is set to "1" for buy, "2" for equip and "3"
            // for already equipped.
            if (equippedCode1 == itemData.Code || equippedCode2 == itemData.Code)
            {
                itemUI.Button1.spriteName = "button_gray";
                itemUI.ChangLabel.text = ZGLocalize.Text("ID_EQUIPPED");

                itemUI.ButtonStep.text = "3";
            }
            else
            {
                itemUI.Button1.spriteName = "button_blue";
                itemUI.ChangLabel.text = ZGLocalize.Text("ID_EQUIP");

                itemUI.ButtonStep.text = "2";
            }
        }
        else
        {
            itemUI.Button1.spriteName = "button_yellow1";
            itemUI.ChangLabel.text = ZGLocalize.Text("ID_BUY");

            itemUI.ButtonStep.text = "1";
        }
    }


    public override void End()
    {
        // Also clears any unlock effects started by ItemUI_InfoSetting.
        KZUIEffect.instance.AllEffectDestroy();
    }
}
