// Stand-in for the user typing into a UnityEngine.UI.InputField (the player's `type NAME TEXT` and tests).
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
    public static class UIInput
    {
        /// <summary>
        /// Types text into go's InputField and submits it: text is set (raising onValueChanged), then onEndEdit
        /// gets the field's text. False when go has no InputField that is active, enabled and interactable.
        /// </summary>
        public static bool Type(GameObject go, string text)
        {
            InputField input = go != null ? go.GetComponent<InputField>() : null;
            if (input == null || !input.isActiveAndEnabled || !input.IsInteractable())
                return false;
            input.text = text;
            input.onEndEdit.Invoke(input.text);
            return true;
        }
    }
}
