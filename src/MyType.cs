using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Klasa Type sadrzi obhekat i boju odgovarajuceg Tipa
/// </summary>
public class MyType
{
    public Image image;
    public string color;
    public string itemName;
    public string objName;

    /// <summary>
    /// Strings start empty rather than null; image starts null.
    /// </summary>
    public MyType()
    {
        image = null;
        color = string.Empty;
        itemName = string.Empty;
        objName = string.Empty;
    }
}
