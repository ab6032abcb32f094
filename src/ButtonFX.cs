/*
 * Plays the hover and click sounds through the shared audio player when buttons raise these
 * events.
 */
using UnityEngine;

public class ButtonFX : MonoBehaviour
{
    public void HoverButton()
    {
        AudioManager.instance.Play("HoverOver");
    }

    public void ClickButton()
    {
        AudioManager.instance.Play("ClickButton");
    }
}
