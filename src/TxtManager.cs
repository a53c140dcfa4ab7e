/*
 * Sets the attached Text to the localized string whose key is txtKey written as a decimal string.
 */
using UnityEngine;
using UnityEngine.UI;

public class TxtManager : MonoBehaviour
{
    public int txtKey;

    void Start ()
    {
        GetComponent<Text> ().text = LTLocalization.GetText (txtKey + string.Empty);
    }
}
