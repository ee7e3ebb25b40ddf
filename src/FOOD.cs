/*
 * Holds one food row read from an XML element. Eleven attributes are taken by position; name,
 * description and refresh time are kept as text and the rest are parsed as integers.
 */
using System.Xml;

public class FOOD : XMLDataBase
{
    public FOOD(XmlAttributeCollection _attributes) : base(_attributes)
    {
        FoodID = int.Parse(_attributes[0].Value);
        FoodName = _attributes[1].Value;
        FoodDesc = _attributes[2].Value;
        FoodRadius = int.Parse(_attributes[3].Value);
        // A resource ID; CoreStaticData.InitFoodSpineData looks it up in resourceDic to find the
        // spine asset name.
        FoodIcon = int.Parse(_attributes[4].Value);
        SkinName = int.Parse(_attributes[5].Value);
        Particle = int.Parse(_attributes[6].Value);
        FoodPoint = int.Parse(_attributes[7].Value);
        // Kept as raw text; no format check happens here.
        RefreshFoodTime = _attributes[8].Value;
        Expand = int.Parse(_attributes[9].Value);
        EatMouth = int.Parse(_attributes[10].Value);
    }

    public int FoodID { get; set; }
    public string FoodName { get; set; }
    public string FoodDesc { get; set; }
    public int FoodRadius { get; set; }
    public int FoodIcon { get; set; }
    public int SkinName { get; set; }
    public int Particle { get; set; }
    public int FoodPoint { get; set; }
    public string RefreshFoodTime { get; set; }
    public int Expand { get; set; }
    public int EatMouth { get; set; }
}
