/*
 * Plays a sound through the shared SoundManager whenever the UI element this component sits on is
 * clicked; Normal picks the normal sound and any other value the back sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSound : MonoBehaviour, IPointerClickHandler
{
    public ButtonSoundType soundType;

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (soundType == ButtonSoundType.Normal)
        {
            SoundManager.instance.NormalBtnSound();
        }
        else
        {
            SoundManager.instance.BackBtnSound();
        }
    }

    public enum ButtonSoundType
    {
        Normal,
        Back
    }
}
