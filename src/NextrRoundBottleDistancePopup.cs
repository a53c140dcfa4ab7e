/*
 * A popup that only runs PopupBase's Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextrRoundBottleDistancePopup : PopupBase
{
    protected override void Start()
    {
        base.Start();
    }
}
