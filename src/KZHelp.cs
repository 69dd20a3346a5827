/*
 * Drives the help screen, a container with five sections (control, pieces, items, stages, levels)
 * and a tab button for each. Every open goes through AllClose first. AllClose reports the help
 * screen to KZPause, hides the container and all sections, grays every tab and refreshes all
 * labels from ZGLocalize. The chosen Open_ method then shows the container and its one section and
 * turns its tab yellow. Clk_Menu picks the section from the clicked object's name, and Clk_Back
 * just closes everything.
 */
using System.Collections.Generic;
using UnityEngine;

public class KZHelp : MonoBehaviour {

    public UILabel      Title;
    public Transform helpTras;

    //
    // Public Fields
    // 

    public Transform gameControlTrs;
    public Transform pieceTrs;
    public Transform itemTrs;
    public Transform stageTrs;
    public Transform levelTrs;

    /// <summary>
    /// Tab sprites, switched between button_gray and button_yellow1 to mark the open section.
    /// </summary>
    public UISprite gameControlBt;
    public UISprite pieceBt;
    public UISprite itemBt;
    public UISprite stageBt;
    public UISprite levelBt;
    /// <summary>
    /// Tab titles; the labels after them belong to the sections, and UpdateLabel fills them all.
    /// </summary>
    public UILabel title_control;
    public UILabel title_piece;
    public UILabel title_item;
    public UILabel title_stage;
    public UILabel title_level;

    public UILabel piece_we;
    public UILabel piece_he;
    public UILabel piece_ar;
    public UILabel piece_at;
    public UILabel piece_zero;

    public UILabel piece_we_desc;
    public UILabel piece_he_desc;
    public UILabel piece_ar_desc;
    public UILabel piece_at_desc;
    public UILabel piece_zero_desc;

    public UILabel grade;
    public UILabel grade_desc;

    public UILabel grade_normal;
    public UILabel grade_magic;
    public UILabel grade_rare;
    public UILabel grade_unique;
    public UILabel grade_legend;
    public UILabel grade_ancient;
    public UILabel grade_god;

    public UILabel enchant;
    public UILabel enchant_desc;

    public UILabel evolution;
    public UILabel evolution_desc;

    public UILabel block;

    public UILabel block_normal;
    public UILabel block_weak;
    public UILabel block_trap;
    public UILabel block_disappear;

    public UILabel stage;

    public UILabel stage_lock;
    public UILabel stage_normal;
    public UILabel stage_event;
    public UILabel stage_boss;

    public UILabel star;
    public UILabel star_desc;

    public UILabel level;

    public UILabel level_lock;
    public UILabel level_normal;
    public UILabel level_event;
    public UILabel level_boss;

    // Use this for initialization
    void Start ()
    {
        // Starts closed with labels already localized, because AllClose also calls UpdateLabel.
        AllClose();
    }

    //
    // Public Methods
    //

    public static KZHelp _instance
    {
        // Looked up on KZPopup.Instance at every access, so this component has to sit on the same
        // object.
        get { return KZPopup.Instance.GetComponent<KZHelp>(); }
    }

    public void Clk_Menu (GameObject obj)
    {
        // Matches the clicked object's exact name; any other name does nothing, not even the click
        // sound.
        switch ( obj.name )
        {
            case "Control": { Open_Control(); break; }
            case "Piece": { Open_Piece(); break; }
            case "Item": { Open_Item(); break; }
            case "Stage": { Open_Stage(); break; }
            case "Level": { Open_Level(); break; }
        }
    }

    public void Clk_Back ()
    {
        // Closing also refreshes the labels and reports to KZPause, because both are part of
        // AllClose.
        AllClose();
        
        ZGSoundMgr.PlaySound("Button_click");
    }

    public void Open_Control ()
    {
        // Resetting everything first leaves only one section and one yellow tab visible; moving
        // from Piece to Item grays the Piece tab before the Item tab is lit.
        AllClose();
        
        helpTras .gameObject.SetActive( true );
        gameControlTrs .gameObject.SetActive( true );
        gameControlBt .spriteName = "button_yellow1";
        
        ZGSoundMgr.PlaySound("Button_click");
    }

    public void Open_Piece ()
    {
        AllClose();
        
        helpTras .gameObject.SetActive( true );
        pieceTrs .gameObject.SetActive( true );
        // button_yellow1 marks the current tab; AllClose has already put every other tab back to
        // button_gray.
        pieceBt .spriteName = "button_yellow1";
        
        ZGSoundMgr.PlaySound("Button_click");
    }

    public void Open_Item ()
    {
        AllClose();
        
        helpTras .gameObject.SetActive( true );
        itemTrs .gameObject.SetActive( true );
        itemBt .spriteName = "button_yellow1";
        
        ZGSoundMgr.PlaySound("Button_click");
    }

    public void Open_Stage ()
    {
        AllClose();
        
        helpTras .gameObject.SetActive( true );
        stageTrs .gameObject.SetActive( true );
        stageBt .spriteName = "button_yellow1";
        
        ZGSoundMgr.PlaySound("Button_click");
    }

    public void Open_Level ()
    {
        AllClose();
        
        helpTras .gameObject.SetActive( true );
        levelTrs .gameObject.SetActive( true );
        levelBt .spriteName = "button_yellow1";
        
        ZGSoundMgr.PlaySound("Button_click");
    }

    //
    // Private Methods
    //

    void AllClose ()
    {
        // Every open and close calls this, so KZPause receives LOBBY_TYPE.HELP on each tab switch,
        // not only when the screen first opens.
        KZPause._instance.CallBackProcess(LOBBY_TYPE.HELP);
        
        // Hiding the container as well as the sections leaves the screen fully closed; an Open_
        // method then reopens it for one section.
        helpTras .gameObject.SetActive( false );
      
        gameControlTrs .gameObject.SetActive( false );
        pieceTrs .gameObject.SetActive( false );
        itemTrs .gameObject.SetActive( false );
        stageTrs .gameObject.SetActive( false );
        levelTrs .gameObject.SetActive( false );

        gameControlBt .spriteName = "button_gray";
        pieceBt .spriteName = "button_gray";
        itemBt .spriteName = "button_gray";
        stageBt .spriteName = "button_gray";
        levelBt .spriteName = "button_gray";
        
        // Labels are re-read from ZGLocalize on every AllClose, so they show whatever text it
        // returns at each switch.
        UpdateLabel();
    }

    void UpdateLabel ()
    {
        // The screen title is set here too, so it is also refreshed on every section change.
        Title .text = ZGLocalize .Text ("ID_HELP");

        title_control.text     = ZGLocalize .Text ("ID_GAME_CONTROL");
        title_piece.text       = ZGLocalize .Text ("ID_PIECE");
        title_item.text        = ZGLocalize .Text ("ID_ITEM");
        title_stage.text       = ZGLocalize .Text ("ID_STAGE");
        // The level tab title and the level section heading share the ID_STAGE_LEVEL key, and the
        // stage tab and heading both use ID_STAGE.
        title_level.text       = ZGLocalize .Text ("ID_STAGE_LEVEL");

        piece_we.text          = ZGLocalize .Text ("ID_HELP_PIECE_WE");
        piece_he.text          = ZGLocalize .Text ("ID_HELP_PIECE_HE");
        piece_ar.text          = ZGLocalize .Text ("ID_HELP_PIECE_AR");
        piece_at.text          = ZGLocalize .Text ("ID_HELP_PIECE_AT");
        piece_zero.text        = ZGLocalize .Text ("ID_HELP_PIECE_ZERO");

        piece_we_desc.text     = ZGLocalize .Text ("ID_HELP_PIECE_WE_DESC");
        piece_he_desc.text     = ZGLocalize .Text ("ID_HELP_PIECE_HE_DESC");
        piece_ar_desc.text     = ZGLocalize .Text ("ID_HELP_PIECE_AR_DESC");
        piece_at_desc.text     = ZGLocalize .Text ("ID_HELP_PIECE_AT_DESC");
        piece_zero_desc.text   = ZGLocalize .Text ("ID_HELP_PIECE_ZERO_DESC");

        grade.text             = ZGLocalize .Text ("ID_GRADE");
        grade_desc.text        = ZGLocalize .Text ("ID_HELP_ITEM_GRADE_DESC");
        // Grade names run from normal to god, one label per grade.
        grade_normal.text      = ZGLocalize .Text ("ID_ITEM_NORMAL");
        grade_magic.text       = ZGLocalize .Text ("ID_ITEM_MAGIC");
        grade_rare.text        = ZGLocalize .Text ("ID_ITEM_RARE");
        grade_unique.text      = ZGLocalize .Text ("ID_ITEM_UNIQUE");
        grade_legend.text      = ZGLocalize .Text ("ID_ITEM_LEGEND");
        grade_ancient.text     = ZGLocalize .Text ("ID_ITEM_ANCIENT");
        grade_god.text         = ZGLocalize .Text ("ID_ITEM_GOD");

        enchant.text           = ZGLocalize .Text ("ID_UPGRADE");
        enchant_desc.text      = ZGLocalize .Text ("ID_HELP_ITEM_ENCHANT_DESC");

        evolution.text         = ZGLocalize .Text ("ID_EVOLUTION");
        evolution_desc.text    = ZGLocalize .Text ("ID_HELP_ITEM_EVOLUTION_DESC");

        block.text             = ZGLocalize .Text ("ID_BLOCK");

        // Block, stage and level descriptions use the longer ..._DESC keys, while their headings
        // use the short keys.
        block_normal.text      = ZGLocalize .Text ("ID_HELP_BLOCK_NORMAL_DESC");
        block_weak.text        = ZGLocalize .Text ("ID_HELP_BLOCK_WEAK_DESC");
        block_trap.text        = ZGLocalize .Text ("ID_HELP_BLOCK_TRAP_DESC");
        block_disappear.text   = ZGLocalize .Text ("ID_HELP_BLOCK_DISAPPEAR_DESC");

        stage.text             = ZGLocalize .Text ("ID_STAGE");

        stage_lock.text        = ZGLocalize .Text ("ID_HELP_STAGE_LOCK_DESC");
        stage_normal.text      = ZGLocalize .Text ("ID_HELP_STAGE_NORMAL_DESC");
        stage_event.text       = ZGLocalize .Text ("ID_HELP_STAGE_EVENT_DESC");
        stage_boss.text        = ZGLocalize .Text ("ID_HELP_STAGE_BOSS_DESC");

        star.text              = ZGLocalize .Text ("ID_STAR");
        star_desc.text         = ZGLocalize .Text ("ID_HELP_STAR_DESC");

        level.text             = ZGLocalize .Text ("ID_STAGE_LEVEL");

        level_lock.text        = ZGLocalize .Text ("ID_HELP_LEVEL_LOCK_DESC");
        level_normal.text      = ZGLocalize .Text ("ID_HELP_LEVEL_NORMAL_DESC");
        level_event.text       = ZGLocalize .Text ("ID_HELP_LEVEL_EVENT_DESC");
        level_boss.text        = ZGLocalize .Text ("ID_HELP_LEVEL_BOSS_DESC");
    }
}
