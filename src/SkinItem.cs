/*
 * Shows one skin tile in one of four states (new, owned, in use or not owned), each setting the
 * icon material and the two badges; MarkCurr separately shows the highlight background for the
 * selected tile.
 */
using UnityEngine;
using UnityEngine.UI;
public class SkinItem : MonoBehaviour
{
    public int SkinId;

    public Image bg;
    public Image icon;
    public Button btn;
    public Image using_mark;
    public Image new_mark;

    /// <summary>
    /// Tiles that are not owned get the shared grey button material, and the other Mark methods
    /// reset it to null so the icon draws normally again.
    /// </summary>
    private void SetIconGrey()
    {
        icon.material = CoreStaticData.GetInstance().btnGrey;
    }
    private void ResetIconColor()
    {
        if (icon.material != null)
        {
            icon.material = null;
        }
    }
    /// <summary>
    /// Skips SetActive when the object already has the wanted state, so repeated Mark calls cause
    /// no extra activation changes.
    /// </summary>
    private void SetObjActive(GameObject obj, bool value)
    {
        if (obj.activeSelf != value)
        {
            obj.SetActive(value);
        }
    }
    public void MarkNew(string path = "")
    {
        ResetIconColor();

        SetObjActive(using_mark.gameObject,false);
        SetObjActive(new_mark.gameObject,true);
    }
    public void MarkOwn()
    {
        ResetIconColor();

        SetObjActive(using_mark.gameObject, false);
        SetObjActive(new_mark.gameObject, false);
    }
    public void MarkUsing()
    {
        ResetIconColor();

        SetObjActive(using_mark.gameObject, true);
        SetObjActive(new_mark.gameObject, false);
    }
    public void MarkHave_not()
    {
        SetIconGrey();

        SetObjActive(using_mark.gameObject, false);
        SetObjActive(new_mark.gameObject, false);
    }

    public void MarkCurr(bool value)
    {
        SetObjActive(bg.gameObject, value);
    }
}
