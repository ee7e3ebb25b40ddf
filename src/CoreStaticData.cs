/*
 * Loads every static game table from XML once, when the instance is built, and keeps each as a
 * read-only dictionary by ID, a list, or both. The tables are filled first because the spine setup
 * that follows reads them: monsters, items and plots each name a resource ID, which is looked up
 * in resourceDic and turned into a path for a Spine skeleton and material. Missing resources or
 * skeletons are logged and skipped, so a spine dictionary can hold fewer entries than its table.
 * GetText picks a localized string by the current language setting.
 */
using System.Collections.Generic;
using UnityEngine;
using IxrilorCustom;
using Spine.Unity;
using Debug = IxrilorCustom.Debug;

public class CoreStaticData : Singleton<CoreStaticData>
{
    public readonly Dictionary<int, MUSIC> musicDic;

    public readonly Dictionary<int, MONSTER> monsterDic;
    public readonly List<MONSTER> monsterList;

    public readonly Dictionary<int, SPECIALITY> specialityDic;
    
    public readonly List<EVOLVE> evolveList;
    
    public readonly Dictionary<int, ITEM> itemDic;

    public readonly Dictionary<int, FOOD> foodDic;

    public readonly Dictionary<int, PLOT> plotDic;

    public readonly Dictionary<int, BUFF> buffDic;

    public readonly Dictionary<int, RESOURCE> resourceDic;
    public readonly List<RESOURCE> resourceList;

    public readonly Dictionary<int, SKIN> skinDic;

    public readonly Dictionary<int, SIGNIN> signinDic;
    public readonly List<SIGNIN> signList;


    public readonly Dictionary<int, TASK> taskDic;
    
    public readonly Dictionary<int, TEXT> textDic;

    public readonly Dictionary<int,NAME> nameDic;
    public readonly List<NAME> nameList;


    public readonly Dictionary<int, SCENE> sceneDic;
    public readonly List<SCENE> sceneList;
    

    public readonly List<GRADE> gradeList;

    public readonly Dictionary<int, MAP> mapDic;

    public readonly int initMonsterPoint;

    public readonly Dictionary<int, ObjSpineInfo> MonsterSpineInfoDic;
    public readonly Dictionary<int, ObjSpineInfo> PropSpineInfoDic;
    public readonly Dictionary<int, ObjSpineInfo> PlotSpineInfoDic;

    public Material btnGrey;

    public CoreStaticData()
    {  
        //TABLE


        musicDic = Singleton<XMLSerialization>.GetInstance().GetXmlInfoDic<MUSIC>("music");

        monsterDic = Singleton<XMLSerialization>.GetInstance().GetXmlInfoDic<MONSTER>("monster");
        // The same "monster" table read a second time, here as a list.
        monsterList = Singleton<XMLSerialization>.GetInstance().GetXmlInfoList<MONSTER>("monster");

        specialityDic = Singleton<XMLSerialization>.GetInstance().GetXmlInfoDic<SPECIALITY>("speciality");

        itemDic = Singleton<XMLSerialization>.GetInstance().GetXmlInfoDic<ITEM>("item");
        foodDic = Singleton<XMLSerialization>.GetInstance().GetXmlInfoDic<FOOD>("food");

        evolveList = Singleton<XMLSerialization>.GetInstance().GetXmlInfoList<EVOLVE>("evolve");

        plotDic = Singleton<XMLSerialization>.GetInstance().GetXmlInfoDic<PLOT>("plot");

        resourceDic = Singleton<XMLSerialization>.GetInstance().GetXmlInfoDic<RESOURCE>("resource");
        resourceList = Singleton<XMLSerialization>.GetInstance().GetXmlInfoList<RESOURCE>("resource");

        skinDic = Singleton<XMLSerialization>.GetInstance().GetXmlInfoDic<SKIN>("skin");

        buffDic = Singleton<XMLSerialization>.GetInstance().GetXmlInfoDic<BUFF>("buff");

        signinDic = Singleton<XMLSerialization>.GetInstance().GetXmlInfoDic<SIGNIN>("signin");
        signList  = Singleton<XMLSerialization>.GetInstance().GetXmlInfoList<SIGNIN>("signin");

        taskDic = Singleton<XMLSerialization>.GetInstance().GetXmlInfoDic<TASK>("task");

        textDic = Singleton<XMLSerialization>.GetInstance().GetXmlInfoDic<TEXT>("text");

        nameDic = Singleton<XMLSerialization>.GetInstance().GetXmlInfoDic<NAME>("name");
        nameList = Singleton<XMLSerialization>.GetInstance().GetXmlInfoList<NAME>("name");



        sceneDic = Singleton<XMLSerialization>.GetInstance().GetXmlInfoDic<SCENE>("scene");
        sceneList = Singleton<XMLSerialization>.GetInstance().GetXmlInfoList<SCENE>("scene");

        gradeList = Singleton<XMLSerialization>.GetInstance().GetXmlInfoList<GRADE>("grade");

        mapDic = Singleton<XMLSerialization>.GetInstance().GetXmlInfoDic<MAP>("map");

        // Only the first row of the init table is used; an empty list makes this index throw, and
        // construction fails.
        initMonsterPoint = Singleton<XMLSerialization>.GetInstance().GetXmlInfoList<INIT>("init")[0].InitialWeight;


        // These three must run after monsterDic, itemDic, plotDic and resourceDic are filled,
        // since each Init method reads them.
        MonsterSpineInfoDic = new Dictionary<int, ObjSpineInfo>();
        InitMonsterSpineData(ref MonsterSpineInfoDic);

        PropSpineInfoDic = new Dictionary<int, ObjSpineInfo>();
        InitPropSpineData(ref PropSpineInfoDic);

        PlotSpineInfoDic = new Dictionary<int, ObjSpineInfo>();
        InitPlotSpineData(ref PlotSpineInfoDic);

        // Loaded once here; Resources.Load gives null if the asset is missing.
        btnGrey = Resources.Load<Material>("Material/UI/SpriteGray");
    }
    /// <summary>
    /// Each monster's Cartoon is a resource ID whose resource name becomes the spine path; the
    /// entry is keyed by MonsterID, and Dictionary.Add throws on a repeated key, which would stop
    /// construction.
    /// </summary>
    private void InitMonsterSpineData(ref Dictionary<int, ObjSpineInfo> _spineDic)
    {
        foreach (MONSTER monster in monsterDic.Values)
        {
            if (resourceDic.ContainsKey(monster.Cartoon))
            {
                ObjSpineInfo monsterSpine;
                // A resource that exists but has no skeleton asset makes InitSpineData return
                // false after logging, and the monster gets no entry.
                if (InitSpineData(resourceDic[monster.Cartoon].resource, out monsterSpine))
                {
                    _spineDic.Add(monster.MonsterID, monsterSpine);
                }
            }
            else
            {
                Debug.Error("can not find resource id is  "+ monster.Cartoon);
            }

        }
    }
    private void InitFoodSpineData(ref Dictionary<int, ObjSpineInfo> _spineDic)
    {
        foreach (FOOD food in foodDic.Values)
        {
            if (resourceDic.ContainsKey(food.FoodIcon))
            {
                ObjSpineInfo foodSpine;
                if (InitSpineData(resourceDic[food.FoodIcon].resource, out foodSpine))
                {
                    _spineDic.Add(food.FoodID, foodSpine);
                }
            }
            else
            {
                Debug.Error("can not find resource id is  " + food.FoodID);
            }

        }

    }

    /// <summary>
    /// Same pattern for items: ItemImage is the resource ID and the entry is keyed by ItemID.
    /// </summary>
    private void InitPropSpineData(ref Dictionary<int, ObjSpineInfo> _spineDic)
    {
        foreach (ITEM prop in itemDic.Values)
        {
            if (resourceDic.ContainsKey(prop.ItemImage))
            {
                ObjSpineInfo propSpine;
                if (InitSpineData(resourceDic[prop.ItemImage].resource, out propSpine))
                {
                    _spineDic.Add(prop.ItemID, propSpine);
                }
            }
            else
            {
                Debug.Error("can not find resource id is  " + prop.ItemImage);
            }

        }
    }
    private void InitPlotSpineData(ref Dictionary<int, ObjSpineInfo> _spineDic)
    {
        foreach (PLOT plot in plotDic.Values)
        {
            // Only plots with MaxCount 0 get a spine; others are passed over without any log.
            if (plot.MaxCount == 0)
            {
                if (resourceDic.ContainsKey(plot.PlotExpression))
                {
                    ObjSpineInfo plotSpine;
                    if (InitSpineData(resourceDic[plot.PlotExpression].resource, out plotSpine))
                    {
                        _spineDic.Add(plot.PlotID, plotSpine);
                    }
                }
                else
                {
                    Debug.Error("can not find resource id is  " + plot.PlotExpression);
                }
            }
        }
    }
    /// <summary>
    /// Builds both paths from the resource name: "Slime" gives "SpineAnim/Game/Slime_SkeletonData"
    /// and "SpineAnim/Game/Slime_Material". Only the skeleton is required; a missing material
    /// leaves spineMat null and still returns true.
    /// </summary>
    private bool InitSpineData(string _spineName, out ObjSpineInfo _spineInfo)
    {
        // Assigned first so the out value is a non-null object even when false is returned.
        _spineInfo = new ObjSpineInfo();

        SkeletonDataAsset spineData = Resources.Load<SkeletonDataAsset>("SpineAnim/Game/" + _spineName + "_SkeletonData");
        if (spineData == null)
        {
            Debug.Error("can not find SpineData "+ _spineName);
            return false;
        }
        Material spinMat = Resources.Load<Material>("SpineAnim/Game/" + _spineName + "_Material");
        _spineInfo.spineMat = spinMat;
        _spineInfo.spineData = spineData;
        return true;
    }
    private void InitEffectObj(ref Dictionary<string, object> effectDic)
    {
        object effOBJ = null;
        string str = "Effect";

        for (int i = 0; i < resourceList.Count; i++)
        {
            //咱们现在Resource带有特效前缀的只有去找3开头的 300+
            if (resourceList[i].ID / 100 == 300)
            {
                try
                {
                    effOBJ = Resources.Load(str + resourceList[i].resource);//加载完毕
                    effectDic.Add(resourceList[i].resource, effOBJ);//加入词典
               }
                catch
                {
                    Debug.Error("can not load effect ,resource id is : " + resourceList[i].ID);
                }
            }
        }
    }
    /// <summary>
    /// textDic[id] throws KeyNotFoundException for an unknown id in either supported language; only
    /// a language other than CN and EN gets the fallback message.
    /// </summary>
    public string GetText(int id)
    {
        switch (Singleton<PersonalSettingData>.GetInstance().language)
        {
            case LanguageType.CN:
                return textDic[id].Chinese;
            case LanguageType.EN:
                return textDic[id].English;
            default:
                return string.Format("Cont find text,id is {0}",id);
        }
    }


    /// <summary>
    /// Pairs a skeleton asset with its material; spineMat can be null when no material asset was
    /// found.
    /// </summary>
    public class ObjSpineInfo
    {
        public SkeletonDataAsset spineData;
        public Material spineMat;
    }
}
