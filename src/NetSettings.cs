/*
 * Multiplayer setup window that loads the saved nickname and enables the search button only when a
 * nickname is entered and hearts are not zero. On search it saves the nickname and asks UICore to
 * connect. A short-lived flag blocks repeated search clicks for 0.1 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetSettings : UIWindow
{
    [SerializeField] private InputField nickName;

    [Space]
    [SerializeField] private CanvasGroup buttonPlayerSearch;

    private bool playerSearch;

    public override void Show()
    {
        base.Show();

        nickName.text = PlayerPrefs.GetString("NickName", "Player");
        playerSearch = false;

        UpdateUI();
    }

    public override void UpdateUI()
    {
        // Both interactable and blocksRaycasts are switched, so a disabled button neither reacts
        // nor catches clicks. A heart value of -1 (unlimited) is not 0, so it still allows search.
        if (nickName.text == string.Empty || StaticUserData.Heart == 0)
        {
            buttonPlayerSearch.interactable = false;
            buttonPlayerSearch.blocksRaycasts = false;
        }
        else
        {
            buttonPlayerSearch.interactable = true;
            buttonPlayerSearch.blocksRaycasts = true;
        }
    }

    public void Button_PlayerSearch()
    {
        // Guards against double taps: after a click, further clicks are ignored until
        // UpButtonPlayerSearch clears the flag 0.1 seconds later through Invoke.
        if (playerSearch) { return; }

        PlayerPrefs.SetString("NickName", nickName.text);
        UICore.myAddres.Button_Connect();

        playerSearch = true;
        Invoke("UpButtonPlayerSearch", 0.1f);
    }

    private void UpButtonPlayerSearch()
    {
        playerSearch = false;
    }

    public void Button_OpenStore()
    {
        UICore.myAddres.OpenWindow_Store();
    }
}
