/*
 * Holds one language's text table, mapping text ids to strings and tagged with a language code.
 * FromJsonData fills it from a LitJson object, one entry per member. ToString prints it back as a
 * single-quoted, JSON-like string.
 */
using UnityEngine;
using System.Collections.Generic; 
using LitJson;

/// <summary>
/// This is the data of a language
/// </summary>
public class LTLocalizationData
{
    /// <summary>
    /// Such as: EN, CN
    /// </summary>
    public string LanguageType;
    /// <summary>
    /// All the textId and correspind text
    /// </summary>
    public Dictionary<string,string> LanguageData = new Dictionary<string, string>();
    public LTLocalizationData()
    {
    }
    public override string ToString()
    {
        // For LanguageType "EN" and one entry "1" to "Hi", this builds
        // {'LanguageType':'EN','1':'Hi'}.
        string ret = "{'LanguageType':'" + LanguageType + "'";
        List<string> keys = new List<string >( LanguageData .Keys );
        for (int i = 0; i< keys .Count ; i++)
        {
            string textId = keys [i];
            ret += ",'" + textId + "':'" + LanguageData [keys [i]] +"'";
        }
        ret += "}";
        return ret;
    }

    public void FromJsonData( JsonData jd )
    {

        Dictionary< string, JsonData> dic = (Dictionary< string, JsonData>)(jd.ValueAsObject ());
        foreach( KeyValuePair<string , JsonData> kp in dic )
        {
            // Dictionary.Add throws on a key already present, so calling this twice on the same
            // instance with an overlapping key fails.
            LanguageData.Add(kp.Key , kp.Value.ValueAsString());
        }

    }

}
