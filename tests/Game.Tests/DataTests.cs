/*
 * Checks the static data layer in three ways. Every text id must resolve to a non-empty text in
 * each language, with different Chinese and English texts; the ids are both the literal ones
 * passed to GetText and those read from the monster, speciality, skin, item, scene, task and grade
 * tables. GameUtility's list and dictionary parsers are pinned down on edge inputs. Table values
 * and parsed floats must read the same under a culture that writes decimals with a comma. The
 * language test changes the shared PersonalSettingData language and the culture test changes
 * CultureInfo.CurrentCulture; each puts the prior value back in a finally block, so later tests
 * see the setting they started with.
 */
using System.Collections.Generic;
using System.Globalization;
using Xunit;

/// <summary>
/// The data layer: the shipped tables through CoreStaticData, the row helper and GameUtility's string rules.
/// </summary>
public class DataTests
{
    /// <summary>Every literal text id the code passes to GetText (views-data.md §C).</summary>
    static readonly int[] LiteralTextIds =
    {
        301, 302, 303, 304, 801, 802, 803, 804, 806, 807, 808, 809, 810, 1301, 1302, 1303, 1304, 1305, 1306, 1307,
        1308, 1309, 1310, 1311, 1312, 1313, 1314, 1315, 1316, 1401, 1501, 1502, 1503, 1504, 1507, 1601, 1620, 1621,
        1623, 1624, 1627, 1628, 1631, 1701, 1702, 1704, 1707, 1709, 1710, 1713, 1718, 1719, 1720, 1801, 1802, 1803,
        1804, 1806, 1807, 1808, 1809, 1810, 1811, 1812, 1813, 1814, 1815, 1816, 1818, 1819, 1820, 1821, 1901, 1902,
        1903, 1905, 1906, 1907, 1908, 1909, 1910, 2001, 2003, 2004, 2005, 2006, 2007, 2008, 2016, 2017, 2021, 2022,
        2023, 2024, 2101, 2102, 2103, 2104, 2105, 2106, 2107, 2108, 2109, 2110, 2111, 2112, 2201, 2205, 2206, 2207,
        2208, 2210, 2211, 2212, 2213, 2309, 2402, 2403, 2404, 2405, 2406, 2407, 2408, 2409, 2411, 2412, 2501, 2502,
        2503, 2504, 2505, 2506, 2507, 2508, 2603, 2606, 2701, 2702, 2703, 2704, 2705, 3003, 3004, 3005, 3006, 3007,
        3008, 3009, 3010,
    };

    /// <summary>The text ids the loaded tables point to.</summary>
    static List<int> TableTextIds(CoreStaticData data)
    {
        // Ids are gathered table by table and duplicates are kept; a repeated id is only checked
        // again.
        List<int> ids = new List<int>();
        foreach (MONSTER m in data.monsterList)
        {
            ids.Add(m.MonsterName);
            // The speciality is looked up by the monster's MonsterAttrID, so a monster pointing at
            // a missing speciality row fails here with KeyNotFoundException rather than as a
            // missing text.
            ids.Add(data.specialityDic[m.MonsterAttrID].SpecialityName);
            ids.Add(data.specialityDic[m.MonsterAttrID].SpecialityDesc);
        }
        foreach (SKIN s in data.skinDic.Values)
        {
            ids.Add(s.SkinName);
            ids.Add(s.SkinDesc);
        }
        foreach (ITEM i in data.itemDic.Values)
        {
            ids.Add(i.ItemName);
            ids.Add(i.ItemDesc);
        }
        foreach (SCENE s in data.sceneList)
        {
            ids.Add(s.SceneName);
        }
        foreach (TASK t in data.taskDic.Values)
        {
            ids.Add(t.taskname);
            ids.Add(t.taskdesc);
        }
        foreach (GRADE g in data.gradeList)
        {
            // Every grade must carry a name and all four one- and two-star condition instructions,
            // so these are added without a check.
            ids.AddRange(new[] { g.dan_name, g.melee_one_star_condition_instruction, g.melee_two_star_condition_instruction,
                g.team_one_star_condition_instruction, g.team_two_star_condition_instruction });
            // A subtract instruction of 0 means the tier has none.
            if (g.melee_subtract_star_conditon_instruction != 0) ids.Add(g.melee_subtract_star_conditon_instruction);
            if (g.team_subtract_star_conditon_instruction != 0) ids.Add(g.team_subtract_star_conditon_instruction);
        }
        return ids;
    }

    /// <summary>
    /// Each id is read under CN into a dictionary first. Then the language is switched to EN, and
    /// every English text must differ from its Chinese one, so a table that serves one string for
    /// both languages fails.
    /// </summary>
    [Fact]
    public void ShippedTablesLoadAndEveryTextIdAnswersInBothLanguages()
    {
        CoreStaticData data = CoreStaticData.GetInstance();
        PersonalSettingData settings = PersonalSettingData.GetInstance();
        // The language lives on a shared singleton, so the prior value is kept here and restored
        // in finally even when an assertion throws.
        LanguageType before = settings.language;
        try
        {
            List<int> ids = new List<int>(LiteralTextIds);
            ids.AddRange(TableTextIds(data));
            Dictionary<int, string> chinese = new Dictionary<int, string>();
            // GetText takes no language argument and reads the current setting, so the language
            // must be set before each loop.
            settings.language = LanguageType.CN;
            foreach (int id in ids)
            {
                chinese[id] = data.GetText(id);
                Assert.False(string.IsNullOrEmpty(chinese[id]), "no Chinese text " + id);
            }
            settings.language = LanguageType.EN;
            foreach (int id in ids)
            {
                string english = data.GetText(id);
                Assert.False(string.IsNullOrEmpty(english), "no English text " + id);
                // For example, id 1502 must give "Start game" under EN and a different, non-empty
                // text under CN.
                Assert.NotEqual(chinese[id], english);
            }
            Assert.Equal("Start game", data.GetText(1502));
            // An unknown id gets no default text: GetText must throw KeyNotFoundException in both
            // languages.
            Assert.Throws<KeyNotFoundException>(() => data.GetText(99999));
            settings.language = LanguageType.CN;
            Assert.Equal("开始游戏", data.GetText(1502));
            Assert.Throws<KeyNotFoundException>(() => data.GetText(99999));
        }
        finally
        {
            settings.language = before;
        }
    }

    [Fact]
    public void GameUtilityStringRules()
    {
        // IsNum accepts digit strings, including a leading zero and the empty string, while a
        // minus sign or a decimal point fails.
        Assert.True(GameUtility.IsNum("0123"));
        Assert.True(GameUtility.IsNum(""));
        Assert.False(GameUtility.IsNum("-1"));
        Assert.False(GameUtility.IsNum("1.5"));
        // StringToStringList keeps empty items between separators, so "a,,b" gives three items. It
        // splits only on the separator given, so ';' leaves the comma inside "b,c".
        Assert.Equal(new[] { "a", "", "b" }, GameUtility.StringToStringList("a,,b"));
        Assert.Equal(new[] { "a", "b,c" }, GameUtility.StringToStringList("a;b,c", ';'));
        // StringToIntList instead drops empty items, so "1,,2," gives only 1 and 2.
        Assert.Equal(new[] { 1, 2 }, GameUtility.StringToIntList("1,,2,"));
        // A repeated key adds its values: key 1 gets 2.5 + 0.5 = 3, and key 2 keeps 1.
        Dictionary<int, float> weights = GameUtility.StringToIntFloatDictionary("1:2.5,2:1,1:0.5");
        Assert.Equal(3f, weights[1]);
        Assert.Equal(1f, weights[2]);
        // Here too a repeated key adds up: "a" gets 1 + 2 = 3.
        Assert.Equal(3, GameUtility.StringToStringDictionary("a:1,b:4,a:2")["a"]);
        // Neither parser skips a malformed item. A pair with no colon throws
        // IndexOutOfRangeException, and the empty item after a trailing comma throws
        // FormatException.
        Assert.Throws<System.IndexOutOfRangeException>(() => GameUtility.StringToStringDictionary("a"));
        Assert.Throws<System.FormatException>(() => GameUtility.StringToIntFloatDictionary("1:2,"));
    }

    [Fact]
    public void TheTablesDecimalPointsReadAlikeUnderADecimalCommaCulture()
    {
        // de-DE writes decimals with a comma, so a parser that followed the current culture would
        // read point-separated values differently; the same numbers as under the default culture
        // are required.
        CultureInfo before = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            XMLSerialization xml = Singleton<XMLSerialization>.GetInstance();
            // One known row per table is checked: the first evolve row, item 501 and speciality 1.
            Assert.Equal(0.5f, xml.GetXmlInfoList<EVOLVE>("evolve")[0].SizeRatio);
            Assert.Equal(0.2f, xml.GetXmlInfoDic<ITEM>("item")[501].ShakeTime);
            Assert.Equal(0.2f, xml.GetXmlInfoDic<SPECIALITY>("speciality")[1].MagicBaseParam);
            // The repeated-key sum must still give 2.5 + 0.5 = 3 under the comma culture.
            Assert.Equal(3f, GameUtility.StringToIntFloatDictionary("1:2.5,1:0.5")[1]);
        }
        finally
        {
            CultureInfo.CurrentCulture = before;
        }
    }
}
