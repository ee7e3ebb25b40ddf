using UnityEngine;

/// <summary>Food: a sprite from FOOD.FoodIcon; the eater opens its mouth when FOOD.EatMouth is set.</summary>
public class FoodItem : ItemBase
{
    public FoodItem(FoodCtrl _ctrl) : base(_ctrl)
    {
    }

    public override eObjType objType
    {
        get { return eObjType.Food; }
    }

    public FOOD foodInfo
    {
        get { return objInfo as FOOD; }
    }

    protected override XMLDataBase GetInfo(int _id)
    {
        return Singleton<CoreStaticData>.GetInstance().foodDic[_id];
    }

    public override void SetImage()
    {
        SetObjCollider(foodInfo.FoodRadius);
        Transform image = (objCtrl as FoodCtrl).imageTran;
        RESOURCE res;
        if (image != null && image.GetComponent<SpriteRenderer>() != null
            && Singleton<CoreStaticData>.GetInstance().resourceDic.TryGetValue(foodInfo.FoodIcon, out res))
        {
            image.GetComponent<SpriteRenderer>().sprite = Singleton<ResourcesManager>.GetInstance().GetSprite(res.resource);
        }
    }

    protected override void OnBeAte(RoleBase _eater)
    {
        PlayEffect(foodInfo.Particle);
        // Only an eater in view plays the animation whose end closes the eat state.
        if (_eater != null && foodInfo.EatMouth > 0 && _eater.InPlayerView && _eater.CanChangeState && _eater.roleBehaveState == eBehaveState.none)
        {
            _eater.SetBehaveState(eBehaveState.eat);
        }
    }
}
