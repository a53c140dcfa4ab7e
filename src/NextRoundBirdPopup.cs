/*
 * A popup that only runs PopupBase's Start.
 */
using UnityEngine;

public class NextRoundBirdPopup : PopupBase
{
    protected override void Start()
    {
        base.Start();
    }
}
