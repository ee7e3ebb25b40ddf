/*
 * Holds one row of AI settings taken from an XML element. The constructor parses seven attributes
 * by position as integers, so their order in the element is fixed, and a missing or non-numeric
 * attribute throws.
 */
using System.Xml;

public class AI : XMLDataBase
{
    public AI(XmlAttributeCollection _attributes) : base(_attributes)
    {
        ID = int.Parse(_attributes[0].Value);
        MoveTime = int.Parse(_attributes[1].Value);
        WarnTime = int.Parse(_attributes[2].Value);
        WarnRadius = int.Parse(_attributes[3].Value);
        WarnCoolTime = int.Parse(_attributes[4].Value);
        GifRand = int.Parse(_attributes[5].Value);
        GifDelayTime = int.Parse(_attributes[6].Value);
    }

    public int ID { get; set; }
    public int MoveTime { get; set; }
    public int WarnTime { get; set; }
    public int WarnRadius { get; set; }
    public int WarnCoolTime { get; set; }
    public int GifRand { get; set; }
    public int GifDelayTime { get; set; }
}
