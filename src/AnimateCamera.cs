/*
 * Adds nothing to its base; StartFollow calls its OnceEvent, not Update.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class AnimateCamera : CameraFunctionBase
{
   public AnimateCamera()
   {
   }
}
