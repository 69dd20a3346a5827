/*
 * Bootstraps the game. Awake initializes Google Play Games. Start then loads and checks player
 * data, keeps this object across scene loads, and either plays the opening cartoon or loads
 * MainMenu with its music before logging in. VerifyItemData gives both characters every ItemDB
 * entry they lack. Update sends the Escape key to the most recent close action from KZEscapeClass.
 */
using UnityEngine;
using Allerio;

public class KZDataGroup : MonoBehaviour
{
    void Awake()
    {
        GooglePlayGame.Init();
    }

    // Use this for initialization
    void Start()
    {
        Init();

		DontDestroyOnLoad(gameObject);

        if (KZCartoon.IsOpeningCartoon)
            KZCartoon.OpeningCartoon();
        else
        {
			KZLoading.LoadLevel("MainMenu", null, 1f);
            ZGSoundMgr.ChangeBGMSound("bgm_main");
        }

        GooglePlayGame.Login();
    }

    /// <summary>
    /// Load runs before VerifyItemData so that missing items are added to the saved lists, not to
    /// freshly initialized ones.
    /// </summary>
    void Init()
    {
        KZPlayerData pData = KZPlayerData.GetInstance();

        if (pData != null)
        {
            pData.Init();
            pData.Load();

            VerifyItemData();
        }

        pData.AlwaysInit();
    }

    // Update is called once per frame
    void Update()
    {
        // Each press pops and runs one action, so stacked windows close from the newest down.
        // Nothing happens when the stack is empty.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            System.Action closeAct = KZEscapeClass.Pop();

            if (closeAct != null)
                closeAct();
        }
    }

    void VerifyItemData()
    {
        KZSvCharacter player = null;

        // Pass 0 fills the ZIG character and pass 1 the ZAG character. The same index also picks
        // which weapon type fits.
        for (int vI = 0; vI < 2; vI++)
        {
            switch (vI)
            {
                case 0: player = KZPlayerData.GetInstance().GetCharacter(enumKZCHARACTER.ZIG); break;
                case 1: player = KZPlayerData.GetInstance().GetCharacter(enumKZCHARACTER.ZAG); break;
            }

            for (int vJ = 0; vJ < ZGDataContainer.ItemDB.Length; vJ++)
            {
                KZSvItem[] item = null;
                string itemType = ZGDataContainer.ItemDB[vJ].TYPE.ToUpper();

                switch (itemType)
                {
                    // Types are compared upper-cased. SWORD goes only to ZIG's weapon list and
                    // SPEAR only to ZAG's, while HELMET, ARMOR and ARTIFACT go to both. Any other
                    // type leaves item null and is skipped.
                    case "SWORD": if (vI == 0) item = player._weaponList; break;
                    case "SPEAR": if (vI == 1) item = player._weaponList; break;
                    case "HELMET": item = player._helmetList; break;
                    case "ARMOR": item = player._armorList; break;
                    case "ARTIFACT": item = player._artifactList; break;
                }

                // Only codes not already in the list are added, so running this on every start
                // adds no duplicates.
                if (item != null && FindUserItem(item, ZGDataContainer.ItemDB[vJ].CODE) == null)
                {
                    AddItem(item, ZGDataContainer.ItemDB[vJ].CODE, itemType, ZGDataContainer.ItemDB[vJ].REQUIRE_STAR);
                }
            }
        }
    }

    KZSvItem FindUserItem(KZSvItem[] item, string code)
    {
        for (int vI = 0; vI < item.Length; vI++)
        {
            if (item[vI] != null)
            {
                if (item[vI].Code.Equals(code))
                    return item[vI];
            }
        }

        return null;
    }

    /// <summary>
    /// Fills the first free slot, meaning a null entry or one with an empty Code. If no slot is
    /// free, the item is dropped, because the array is never resized.
    /// </summary>
    void AddItem(KZSvItem[] item, string code, string type, int require_star)
    {
        for (int vI = 0; vI < item.Length; vI++)
        {
            if (item[vI] == null)
            {
                item[vI] = new KZSvItem();
                item[vI].Code          = code;
                item[vI].Type          = type;
                item[vI].Require_Star  = require_star;

                return;
            }
            else
            {
                if (string.IsNullOrEmpty(item[vI].Code))
                {
                    item[vI].Code         = code;
                    item[vI].Type         = type;
                    item[vI].Require_Star = require_star;

                    return;
                }
            }
        }
    }
}
