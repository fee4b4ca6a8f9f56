/*
 * Builds the single skin table on first use of Instance: loads the SkinConfig text asset and turns
 * each line after the header into a SkinInfo, in file order.
 */
using System.Collections.Generic;
using UnityEngine;

// The skins' table, read once from Resources/SkinConfig.txt (a header line, then one skin a line).
public class SkinConfig
{
    public class SkinInfo
    {
        public string SkinIndex;
        public int SkinPrice;
        public string SkinDes;
        public string BoughtWay;
        public string SkinKind;
        public int BodyElementCount;
    }

    static SkinConfig instance;

    public static SkinConfig Instance
    {
        get
        {
            if (instance == null)
                instance = new SkinConfig(Resources.Load<TextAsset>("SkinConfig").text);
            return instance;
        }
    }

    public List<SkinInfo> Infos = new List<SkinInfo>();

    SkinConfig(string text)
    {
        // Dropping carriage returns lets Windows line ends split on newlines; blank lines, such as
        // a trailing one, are skipped below.
        var lines = text.Replace("\r", "").Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
                continue;
            // Fields in order: index, price, description, BoughtWay, kind, body element count;
            // e.g. "2,100,Red,coin,A,5" gives price 100.
            var f = lines[i].Split(',');
            Infos.Add(new SkinInfo { SkinIndex = f[0], SkinPrice = int.Parse(f[1]), SkinDes = f[2], BoughtWay = f[3], SkinKind = f[4], BodyElementCount = int.Parse(f[5]) });
        }
    }
}
