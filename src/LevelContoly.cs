/*
 * Reads the level number typed into the input field and asks the shared text controller to show
 * that level's passage.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelContoly : MonoBehaviour {

    public InputField nInput;

    public static LevelContoly nInstace;

    void Awake() {
        nInstace = this;
    }

    public void GKCS() {
        // Empty or non-numeric text shows no passage.
        int nLeve;
        if (int.TryParse(nInput.text, out nLeve))
            ShowTextControy.nInstace.ShowTextYB(nLeve);
    }
}
