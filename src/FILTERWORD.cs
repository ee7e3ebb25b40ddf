/*
 * Holds one filter word and its integer ID, taken by position from the first two XML attributes;
 * the word is stored as written.
 */
using System.Xml;

public class FILTERWORD : XMLDataBase
{
    public FILTERWORD(XmlAttributeCollection _attributes) : base(_attributes)
    {
        ID = int.Parse(_attributes[0].Value);
        Filterword = _attributes[1].Value;
    }

    public int ID { get; set; }
    public string Filterword { get; set; }
}
