/*
 * Holds the values for one evolution level read from an XML element. Each property is tied to a
 * fixed attribute position, so inserting or reordering a column in the data shifts every later
 * field.
 */
using System.Globalization;
using System.Xml;

public class EVOLVE : XMLDataBase
{
    /// <summary>
    /// Reads all 13 attributes by position; float fields are read with a decimal point, whatever
    /// the device's culture.
    /// </summary>
    public EVOLVE(XmlAttributeCollection _attributes) : base(_attributes)
    {
        // Integer columns must hold whole numbers: "2.0" or an empty value throws a
        // FormatException and stops the row.
        EvolveLv = int.Parse(_attributes[0].Value);
        ImageLv = int.Parse(_attributes[1].Value);
        SizeRatio = float.Parse(_attributes[2].Value, CultureInfo.InvariantCulture);
        CollisionRadius = int.Parse(_attributes[3].Value);
        SpeedRatio = float.Parse(_attributes[4].Value, CultureInfo.InvariantCulture);
        FoodPoint = int.Parse(_attributes[5].Value);
        DevourPoint = int.Parse(_attributes[6].Value);
        VidiconZoom = float.Parse(_attributes[7].Value, CultureInfo.InvariantCulture);
        SpecialZoom = float.Parse(_attributes[8].Value, CultureInfo.InvariantCulture);
        UnderfootingZoom = float.Parse(_attributes[9].Value, CultureInfo.InvariantCulture);
        NameHigh = int.Parse(_attributes[10].Value);
        // ShakeTime is fractional while ShakeIntensity beside it is integer, so "0.3" is accepted
        // here but would throw in the next column.
        ShakeTime = float.Parse(_attributes[11].Value, CultureInfo.InvariantCulture);
        ShakeIntensity = int.Parse(_attributes[12].Value);
    }

    public int EvolveLv { get; set; }
    public int ImageLv { get; set; }
    public float SizeRatio { get; set; }
    public int CollisionRadius { get; set; }
    public float SpeedRatio { get; set; }
    public int FoodPoint { get; set; }
    public int DevourPoint { get; set; }
    public float VidiconZoom { get; set; }
    public float SpecialZoom { get; set; }
    public float UnderfootingZoom { get; set; }
    public int NameHigh { get; set; }
    public float ShakeTime { get; set; }
    public int ShakeIntensity { get; set; }
}
