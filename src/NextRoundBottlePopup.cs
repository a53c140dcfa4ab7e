/*
 * A popup that only runs PopupBase's Start.
 */
using UnityEngine;

public class NextRoundBottlePopup : PopupBase
{
    protected override void Start()
    {
        base.Start();
    }
}
