/*
 * Shows a timed loading bar. Display resets times and tweens it from 0 to 100 over loadTime
 * seconds, and Update copies it into the fill and the percent text. A timer of the same length
 * closes this form and opens form 1002.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Timers;
using Random = UnityEngine.Random;

public class LoadingPanel : BaseUIForm
{
    private int times;
    private Text txtProgress;
    private Image imgProgress;

    private float loadTime = 2f;

    void Awake()
    {
        txtProgress = GetUIObj("imgBG/txtProgress").GetComponent<Text>();
        imgProgress = GetUIObj("imgBG/Image/imgProgress").GetComponent<Image>();
    }

    public override void Display()
    {
        base.Display();
        times = 0;

        // The tween writes through the setter lambda, so times climbs in whole steps and the bar
        // reaches 1 as the timer ends.
        DOTween.To(() => times, x => times = x, 100, loadTime);

        MonoSingleton<TimersManager>.Instance.SetTimer(this, loadTime, LoadEnd);
    }

    private void Update()
    {
        imgProgress.fillAmount = times / 100f;
        txtProgress.text = times + "%";
    }

    private void LoadEnd()
    {
        CloseUIForm();
        OpenUIForm(1002);
    }

    public override void Hiding()
    {
        // Clearing the timer keeps LoadEnd from firing after the panel has been hidden early.
        MonoSingleton<TimersManager>.Instance.ClearTimer(LoadEnd);
        base.Hiding();
    }
}
