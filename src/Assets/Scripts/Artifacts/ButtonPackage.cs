/*
 * Groups one stat button with its name and value labels.
 */
using TMPro;
using UnityEngine.UI;

[System.Serializable]

public class ButtonPackage
{
    public Button button;
    public TMP_Text textName;
    public TMP_Text textValue;

}
