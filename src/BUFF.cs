/*
 * Holds one buff row read from an XML element, parsing nine attributes by position into integer,
 * float and boolean properties.
 */
using System.Globalization;
using System.Xml;

public class BUFF : XMLDataBase
{
    public BUFF(XmlAttributeCollection _attributes) : base(_attributes)
    {
        id = int.Parse(_attributes[0].Value);
        attr = int.Parse(_attributes[1].Value);
        type = int.Parse(_attributes[2].Value);
        value = int.Parse(_attributes[3].Value);
        profitable = int.Parse(_attributes[4].Value);
        // Parsed with the invariant culture, so "1.5" reads as 1.5 whatever the device's regional
        // settings.
        duration = float.Parse(_attributes[5].Value, CultureInfo.InvariantCulture);
        // The column holds an integer, not text: "0" gives false, "1" or any other nonzero number
        // gives true, and "true" throws in int.Parse.
        clean = System.Convert.ToBoolean(int.Parse(_attributes[6].Value));
        start_effect = int.Parse(_attributes[7].Value);
        end_effect = int.Parse(_attributes[8].Value);
    }

    public int id { get; set; }
    public int attr { get; set; }
    public int type { get; set; }
    public int value { get; set; }
    public int profitable { get; set; }
    public float duration { get; set; }
    public bool clean { get; set; }
    public int start_effect { get; set; }
    public int end_effect { get; set; }
}
