using System.Xml;

/// <summary>
/// Base of the table row classes: each row is built from one XML element's attributes, read by position.
/// </summary>
public class XMLDataBase
{
    public XMLDataBase(XmlAttributeCollection _attributes)
    {
        DicID = int.Parse(_attributes[0].Value);
    }

    /// <summary>The row's id: its first attribute.</summary>
    public int DicID { get; set; }

    /// <summary>
    /// Splits a comma list of ints, skipping empty entries: "1,2" gives {1, 2}, "" gives an empty array.
    /// </summary>
    protected int[] GetIntArray(string _value)
    {
        return GameUtility.StringToIntList(_value).ToArray();
    }
}
