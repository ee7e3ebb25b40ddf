/*
 * Holds one level and its experience value, parsed as integers from the first two XML attributes.
 */
using System.Xml;

public class EXP : XMLDataBase
{
    public EXP(XmlAttributeCollection _attributes) : base(_attributes)
    {
        Lv = int.Parse(_attributes[0].Value);
        Exp = int.Parse(_attributes[1].Value);
    }

    public int Lv { get; set; }
    public int Exp { get; set; }
}
