using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a text field whose contents are parsed as an integer and passed on to ShowTextControy.
/// </summary>
public class LevelContoly : MonoBehaviour {

    public InputField nInput;

    public static LevelContoly nInstace;

    void Awake() {
        nInstace = this;
    }

    public void GKCS() {
        // int.Parse throws on empty or non-numeric text, so the field must hold a whole number.
        int nLeve = int.Parse(nInput.text);

        ShowTextControy.nInstace.ShowTextYB(nLeve);
    }
}
