/*
 * Shows a story cartoon by code, "OPENING" or "IN_"/"OUT_" plus map and stage: the "Cartoon"
 * prefab gets a sprite named by the code and localized text from the cartoon data, and Clk_Next
 * destroys it and runs the stored callback, which loads the next scene.
 */
using System;
using UnityEngine;

public class KZCartoon : MonoBehaviour
{
    const string OPENING = "OPENING";

    public UISprite _panel;
    public UILabel _text;

    Action _onEnd;

    public static bool IsOpeningCartoon
    {
        // True until the opening has played once, since CartoonPlay marks a code as seen when it
        // starts.
        get { return !IsCheckedCartoon(OPENING); }
    }

    public static void OpeningCartoon()
    {
        CartoonPlay(OPENING, GoMainMenu);
    }

    public static bool IsCartoon_In(int map, int stage)
    {
        return Find("IN_" + map + "_" + stage) != null;
    }

    public static bool IsCartoon_Out(int map, int stage)
    {
        return Find("OUT_" + map + "_" + stage) != null;
    }

    /// <summary>
    /// Prefers the IN cartoon, which leads into PlayScene; otherwise the OUT cartoon, which leads
    /// to the Lobby.
    /// </summary>
    public static void CartoonPlay(int map, int stage)
    {
        if (IsCartoon_In(map, stage))
            CartoonPlay("IN_" + map + "_" + stage, GoPlay);
        else
            CartoonPlay("OUT_" + map + "_" + stage, GoLobby);
    }

    /// <summary>
    /// The code must be in the cartoon data, since the text is read from Find(code).Text.
    /// </summary>
    public static void CartoonPlay(string code, Action onEnd)
    {
        PlayerPrefs.SetString("Cartoon_" + code, "Y");

        GameObject view = Instantiate(ZGDataContainer.GetPrefab("Cartoon").gameObject);
        view.name = "Cartoon";

        KZCartoon cartoon = view.GetComponent<KZCartoon>();
        cartoon._panel.spriteName = code;
        cartoon._text.text = ZGLocalize.Text(Find(code).Text);
        cartoon._onEnd = onEnd;
    }

    public static bool IsCheckedCartoon(string code)
    {
        return PlayerPrefs.GetString("Cartoon_" + code) == "Y";
    }

    static KZCartoonData Find(string code)
    {
        foreach (KZCartoonData data in ZGDataContainer.GetCartoonData())
        {
            if (data.Code == code)
                return data;
        }
        return null;
    }

    static void GoMainMenu()
    {
        KZLoading.LoadLevel("MainMenu", null, 1f);
        ZGSoundMgr.ChangeBGMSound("bgm_main");
    }

    static void GoPlay()
    {
        KZLoading.LoadLevel("PlayScene", null, 1f);
    }

    static void GoLobby()
    {
        KZLoading.LoadLevel("Lobby", null, 1f);
        ZGSoundMgr.ChangeBGMSound("bgm_main");
    }

    public void Clk_Next()
    {
        Destroy(gameObject);
        _onEnd();
    }
}
