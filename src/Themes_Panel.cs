/*
 * Shows chip themes as tabs with toggles, driven by the comma-separated Theme string from
 * SaveManager. In that string, "0" shows the closed tab, "1" opens the tab with its toggle off,
 * and "2" opens it with the toggle on. Init applies the string by index and sets isLoadThemes,
 * BuySkin opens a theme for crystals, and ToggleCheckAtLast keeps at least one open theme switched
 * on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ThemesData {
    public Enums.SkinNode skinNode;
    public Toggle toggle;
    public GameObject openTab;
    public GameObject closeTab;
    public int price;
    public bool isOpen;
}

public class Themes_Panel : MonoBehaviour {

    public Animator anim_top_panel;
    public bool isLoadThemes;
    public Text cristal_count;

    public List<ThemesData> listThemesData = new List<ThemesData>();

    private void Awake()
    {
        
    }

    public void Init() {
        // Without a SaveManager nothing is applied, so isLoadThemes stays false and
        // ToggleCheckAtLast keeps returning early.
        if (SaveManager.GetInstance() == null)
        {
            return;
        }
        // Entry i drives listThemesData[i], so the list needs at least as many items as the
        // string; the default string has nine.
        string[] themes = SaveManager.GetInstance().SM_getThemes().Split(new [] { "," }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < themes.Length; i++) {
            if (themes[i] == "0") {
                listThemesData[i].closeTab.SetActive(true);
                listThemesData[i].openTab.SetActive(false);
                listThemesData[i].isOpen = false;
            }
            else if (themes[i] == "1") {
                // closeTab may be unassigned for themes that start open.
                if (listThemesData[i].closeTab != null) {
                    listThemesData[i].closeTab.SetActive(false);
                }
                listThemesData[i].openTab.SetActive(true);
                listThemesData[i].toggle.isOn = false;
                listThemesData[i].isOpen = true;
            }
            else if (themes[i] == "2") {
                if (listThemesData[i].closeTab != null)
                {
                    listThemesData[i].closeTab.SetActive(false);
                }
                listThemesData[i].openTab.SetActive(true);
                listThemesData[i].toggle.isOn = true;
                listThemesData[i].isOpen = true;
            }
        }
        isLoadThemes = true;
    }

    public void PanelShow() {
        gameObject.SetActive(true);
        cristal_count.text = StaticUserData.Cristals.ToString();
    }

    public void PanelHide() {
        gameObject.SetActive(false);
        anim_top_panel.SetTrigger("hide");
    }

    public void HideAnimationFinish() {
        gameObject.SetActive(false);
    }

    public void BuySkin(int _id) {

        foreach (var item in listThemesData) {
            // Buys only the first theme whose skinNode matches and is affordable. When crystals
            // fall short, nothing changes and no message is shown.
            if ((int)item.skinNode == _id && StaticUserData.Cristals >= item.price) {
                item.closeTab.SetActive(false);
                item.openTab.SetActive(true);
                item.toggle.isOn = true;
                item.isOpen = true;
                StaticUserData.Cristals -= item.price;
                SaveManager.GetInstance().SM_setThemes();
                // Calling PanelShow again refreshes the crystal label after the deduction.
                PanelShow();
                return;
            }
        }
    }
    public void ToggleCheckAtLast() {
        if (!isLoadThemes) {            
            return;
        }
        foreach (var item in listThemesData) {
            if (item.isOpen && item.toggle.isOn) {
                SaveManager.GetInstance().SM_setThemes();
                return;
            }
        }

        // No open theme was switched on, so the first entry is turned on.
        listThemesData[0].toggle.isOn = true;
        SaveManager.GetInstance().SM_setThemes();
    }
}
