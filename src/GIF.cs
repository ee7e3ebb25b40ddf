/*
 * Holds one GIF row from XML: ID, resource and sound are parsed as integers from attributes 0, 2
 * and 3, while the description stays text.
 */
using System.Xml;

public class GIF : XMLDataBase
{
    public GIF(XmlAttributeCollection _attributes) : base(_attributes)
    {
        ID = int.Parse(_attributes[0].Value);
        Desc = _attributes[1].Value;
        Resource = int.Parse(_attributes[2].Value);
        Sound = int.Parse(_attributes[3].Value);
    }

    public int ID { get; set; }
    public string Desc { get; set; }
    public int Resource { get; set; }
    public int Sound { get; set; }
}
