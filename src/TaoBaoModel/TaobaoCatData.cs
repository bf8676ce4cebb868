/*
 * Plain data holders for a category's input form: a group holds controls, and a control carries
 * its limits, options, info notes, color groups and SKU table settings. None of the classes has
 * any behaviour. Every list starts empty and most strings start as "", so readers can loop and
 * compare without null checks. Option's Value and Text are the exceptions and start null.
 */
using System.Collections.Generic;


namespace TaoBaoModel
{
    public class UIGroup
    {
        public string Title = "";
        public List<UIControl> Controls = new List<UIControl>();
    }
    public class UIControl
    {
        public string ID = "";
        public string ComID = "";
        public string Title = "";
        public string Type = "";
        public string Required = "";
        public int MaxLength = 0;
        public string Unit = "";

        public string dataType = "";
        public string Maximum = "";
        public string Minimum = "";
        public int precision = 0;
        public bool Disable = false;
        public bool IsKeyProp = false;

        public List<Option> Options = new List<Option>();
        /// <summary>
        /// Child controls. Together with Option.Items below, this lets controls nest to any depth,
        /// so code walking the tree has to recurse through both lists.
        /// </summary>
        public List<UIControl> Items = new List<UIControl>();

        public List<Info> Info = new List<Info>();

        //颜色分组
        public List<ColorGroup> ColorGroups = new List<ColorGroup>();
        //生成表格使用
        public List<SkuSetting> Sku_Headers = new List<SkuSetting>();
        public List<SkuSetting> Sku_Inputs = new List<SkuSetting>();
    }
    public class Info
    {
        public string Type = "";
        public string Width = "";
        public string Text = "";
        public string Pos = "";
    }
    public class ColorGroup
    {
        public string GroupId = "";
        public string Text = "";
        public string RGB = "";
        public List<ColorDef> Colors = new List<ColorDef>();
    }
    public class ColorDef
    {
        public string Text = "";
        public string RGB = "";
        public string Value = "";
    }

    public class Option
    {
        /// <summary>
        /// These two have no initializer, unlike the other string fields, so they stay null until
        /// assigned.
        /// </summary>
        public string Value;
        public string Text;
        public List<UIControl> Items = new List<UIControl>(); //子属性
    }
    public class SkuSetting
    {
        public string Id = "";
        public string Text = "";
        public bool Required = false;
        public string dataType = "";
        public bool BatchSetting = false;
        public string CurrValue = "";
        public string CheckValue = "";
    }

}
