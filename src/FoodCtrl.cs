/*
 * Sets up a food item: after the base init it gives the image a RendererLayerCtrl ordered by
 * negated y, then wraps itself in a FoodItem stored as both item and gameObj.
 */
using UnityEngine;

public class FoodCtrl : ItemCtrl
{
    public Transform imageTran;

    public override void Init(int _id, long _sId)
    {
        base.Init(_id, _sId);
        if (imageTran != null)
        {
            // The cast truncates before negating, so y = 12.7 gives layer -12.
            var renderctrl = imageTran.gameObject.GetComponent<RendererLayerCtrl>();
            if (renderctrl != null)
                renderctrl.SetLastLayer((int)thisTran.position.y * -1, false);
            else
                imageTran.gameObject.AddComponent<RendererLayerCtrl>().SetLastLayer((int)thisTran.position.y * -1, false);
        }
        else
        {
            IxrilorCustom.Debug.Error("can not find Animator");
        }

        item = new FoodItem(this);
        gameObj = item;
    }


}
