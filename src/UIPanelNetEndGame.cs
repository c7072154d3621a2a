/*
 * Serializable end-of-match panel that shows either a victory title or a game-over title.
 */
using UnityEngine;
using System;

[Serializable]
public class UIPanelNetEndGame
{
    [SerializeField] private GameObject titleVictory;
    [SerializeField] private GameObject titleGameOver;
    [SerializeField] private GameObject panel;

    public void Show(bool victory = false)
    {
        // Show only turns a title on, while Hide turns both off. Calling Hide before showing a
        // different result keeps a single title visible.
        if (victory)
        {
            titleVictory.SetActive(true);
        }
        else
        {
            titleGameOver.SetActive(true);
        }

        panel.SetActive(true);
    }

    public void Hide()
    {
        titleVictory.SetActive(false);
        titleGameOver.SetActive(false);

        panel.SetActive(false);
    }
}
