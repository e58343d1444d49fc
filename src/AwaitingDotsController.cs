/*
 * Animates the Text component on the same object as a waiting indicator, stepping through 0, 1, 2,
 * 3, 2 and 1 dots, one step every half second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AwaitingDotsController : MonoBehaviour {
    private Text DotsText;

    private int Index;
    private float TimeAccum;

    void Start() {
        DotsText = GetComponent<Text>();
        DotsText.text = string.Empty;
    }

    void Update () {
        TimeAccum += Time.deltaTime;
        // Index cycles from 0 to 5 and wraps, so a full loop takes 3 s; resetting TimeAccum to 0
        // discards any overshoot past 0.5 s.
        if (TimeAccum >= 0.5f)
        {
            switch (Index)
            {
                case 0: DotsText.text = string.Empty; break;
                case 1: DotsText.text = "."; break;
                case 2: DotsText.text = ".."; break;
                case 3: DotsText.text = "..."; break;
                case 4: DotsText.text = ".."; break;
                case 5: DotsText.text = "."; break;
            }
            Index++;
            if (Index > 5)
                Index = 0;
            TimeAccum = 0;
        }
    }
}
