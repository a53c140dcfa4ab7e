/*
 * A popup with no behavior beyond PopupBase's own Start.
 */
using UnityEngine;

public class NextRoundKnifePopup :PopupBase
{
    protected override void Start()
    {
        base.Start();
    }
}
