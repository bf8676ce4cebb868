/*
 * Holds one category's form description (path, title, category ID and a tree of UIGroup/UIControl
 * nodes) and turns it into WinForms input panels, a submit string, and option lists for colors,
 * sizes and other specs. GetPropCtrl finds a node with SmartMatch, builds one PtPanel per control
 * through GetPropCtrl2 and places each panel in the shortest of several columns with
 * SmartAddControl. The event handlers wired in GetPropCtrl2 read the UIControl back from the
 * panel's Tag and rewrite the panel's VText, Value and SubmitStr whenever the user edits it.
 * GetSubmitStr instead formats values taken straight from a GoodInfo property dictionary. The
 * Get...Def methods map comma-separated spec texts to known options, or to negative codes from
 * per-instance counters.
 */
using Newtonsoft.Json;
using PTTools;
using PTTools.Control;
using PTTools.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TaobaoForm;

namespace TaoBaoModel
{
    [Serializable()]
    public class PageDataCls
    {
        public string CatPath = "";
        public string Title = "";
        /// <summary>
        /// CateID is the category sent with the brand query in GetSubmitStr2 and getBrandExCtrl,
        /// and it reaches the brand dialog through the brand button's Tag.
        /// </summary>
        public string CateID = "";

        /// <summary>
        /// Top-level groups that SmartMatch and SmartMatchByID search; each group's Controls form a
        /// tree through UIControl.Items, and every lookup in this class starts here.
        /// </summary>
        public List<UIGroup> Groups = new List<UIGroup>();

        /// <summary>
        /// Masonry-style placement: sums the heights of the controls already in each column and
        /// picks the shortest column. On a tie the first column wins, because only a strictly
        /// smaller sum replaces it. The control goes at that sum plus 10 from the top, and at Width
        /// times the column index plus 10 from the left. Example with two columns holding 30 and 0
        /// pixels and a 300-wide control: column 1 wins, giving Top = 10 and Left = 310. ColList
        /// needs at least one column, because entry 0 is read unconditionally.
        /// </summary>
        private void SmartAddControl(Control ctrl, ref List<List<Control>> ColList)
        {
            int[] ctrlHeightList = new int[ColList.Count];
            for (int j = 0; j < ColList.Count; j++)
            {
                foreach (Control c in ColList[j])
                {
                    ctrlHeightList[j] += c.Height;
                }
            }
            int min = ctrlHeightList[0];
            int minIndex = 0;
            for (int j = 1; j < ctrlHeightList.Length; j++)
            {
                if (ctrlHeightList[j] < min)
                {
                    min = ctrlHeightList[j];
                    minIndex = j;
                }
            }
            // After the first control, controls in a column follow each other without gaps,
            // because the height sum already covers the earlier ones: a 30-high control at Top 10
            // is followed by the next at Top 40.
            ctrl.Top = min + 10;
            // minIndex is always below ColList.Count, so the modulo leaves it unchanged. Columns
            // line up only when all controls share one width, which GetPropCtrl gives them through
            // BaseWidth.
            ctrl.Left = ctrl.Width * (minIndex % ColList.Count) + 10;
            ColList[minIndex].Add(ctrl);
            
            // Sub-panels go directly under their parent in the same column and are added to that
            // column's list, so later height sums include them and the next control lands below
            // the whole stack.
            if (ctrl is PtPanel)
            {
                PtPanel pl = (PtPanel)ctrl;
                int SubLeft = 0;
                foreach (PtPanel subctrl in pl.SubPtPanel) {
                    subctrl.Left = ctrl.Left;
                    subctrl.Top = ctrl.Top + ctrl.Height+SubLeft;
                    SubLeft += subctrl.Height;
                    ColList[minIndex].Add(subctrl);
                }
            }
        }

        /// <summary>
        /// Counters behind the negative codes given to spec texts that match no known option:
        /// colors count from 10000, sizes from 20000 and other specs from 30000. Each counter is
        /// incremented before use, so the first custom color gets "-10001". The three dictionaries
        /// below remember the code given to each text, so repeating a text on the same instance
        /// returns the same code instead of a new one. A new PageDataCls starts counting again.
        /// </summary>
        private int ColorIndex = 10000;
        private int SizeIndex = 20000;
        private int OrderIndex = 30000;
        private Dictionary<string, string> ColorCusDic = new Dictionary<string, string>();
        private Dictionary<string, string> SizeCusDic = new Dictionary<string, string>();
        private Dictionary<string, string> OrderCusDic = new Dictionary<string, string>();
        /// <summary>
        /// 创建自定义其他规格
        /// </summary>
        /// <param name="Defs"></param>
        /// <returns></returns>
        public List<Option> GetOtherDef(string Defs)
        {
            // Splits the comma list and drops empty pieces, so "a,,b" gives two texts. Each text
            // is compared exactly with the options of every sku_listbox directly under the first
            // node matching 宝贝规格. If SmartMatch finds nothing, reading rst[0] throws.
            string[] Otherstrs = Defs.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            List<Option> optList = new List<Option>();
            List<UIControl> rst = this.SmartMatch("宝贝规格", true);
            foreach (var item in Otherstrs)
            {
                bool isok = false;
                foreach (UIControl ctrl in rst[0].Items)
                {
                    if (ctrl.Type == "sku_listbox")
                    {
                        // The break ends only the scan of the current control's options, so a text
                        // present in several sku_listbox controls adds one match per control.
                        foreach (Option opt in ctrl.Options) {
                            if (opt.Text == item) {
                                isok = true;
                                optList.Add(opt);
                                break;
                            }
                        }
                    }
                }

                // Example: the first unknown text on a new instance raises OrderIndex to 30001 and
                // gets Value "-30001". The same text later, in this call or another, reads
                // "-30001" back from OrderCusDic.
                if (!isok)
                {
                    Option opt = new Option();
                    opt.Text = item;
                    if (OrderCusDic.ContainsKey(item)) {
                        opt.Value = OrderCusDic[item];
                    }
                    else
                    {
                        OrderIndex++;
                        opt.Value = "-" + OrderIndex.ToString();
                        OrderCusDic.Add(item, opt.Value);
                    }
                    optList.Add(opt);
                }
            }

            return optList;
        }

        /// <summary>
        /// 创建自定义尺码(单个查询)
        /// </summary>
        /// <param name="Size"></param>
        /// <returns></returns>
        public List<Option> GetSku_SizeDef(string Size)
        {
            // Sizes are looked up one text at a time in the sku_size children of each frame under
            // the 宝贝规格 node, and a found option is returned as it is. An unknown text gets a code
            // from the size counter that GetSizeDef shares, so both methods give one custom size
            // the same code.
            string[] Sizestrs = Size.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            List<Option> sizeList = new List<Option>();
            List<UIControl> rst = this.SmartMatch("宝贝规格", true);

            foreach (var item in Sizestrs)
            {
                bool isok = false;
                foreach (UIControl ctrl in rst[0].Items)
                {
                    if (ctrl.Type == "frame") {
                        foreach (UIControl item2 in ctrl.Items) {
                            if (item2.Type == "sku_size")
                            {
                                foreach (Option opt in item2.Options)
                                {
                                    if (opt.Text == item) {
                                        sizeList.Add(opt);
                                        isok = true;
                                        break;
                                    }
                                }
                            }
                            // Once a text has matched, the remaining children of this frame are
                            // not scanned for it.
                            if (isok) { break; }
                        }
                    }
                }

                if (!isok)
                {
                    Option ostc = new Option();
                    ostc.Text = item;
                    if (SizeCusDic.ContainsKey(item))
                    {
                        ostc.Value = SizeCusDic[item];
                    }
                    else
                    {
                        SizeIndex++;
                        ostc.Value = "-" + SizeIndex.ToString();
                        SizeCusDic.Add(item, ostc.Value);
                    }
                    sizeList.Add(ostc);
                }
            }
            return sizeList;
        }
        /// <summary>
        /// 创建自定义尺码
        /// </summary>
        /// <param name="Size"></param>
        /// <returns></returns>
        public Dictionary<string,UIControl> GetSizeDef(string Size)
        {
            // Builds a map from control ID to the control to submit for each part of the size
            // frame. sku_radio and size_template controls are stored as found, while sku_size and
            // sku_custom_size get new UIControl entries holding only the options picked for the
            // requested sizes. Sizestrsl is a working copy of the requested texts, and every text
            // matched to a known size is removed from it. The texts left when a sku_custom_size
            // child is reached are the unknown sizes, so a custom-size control placed before the
            // sku_size control would receive every requested text.
            string[] Sizestrs = Size.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            List<string> Sizestrsl = new List<string>(Sizestrs);
            Dictionary<string, UIControl> sizeDic = new Dictionary<string, UIControl>();
            List<UIControl> rst = this.SmartMatch("宝贝规格", true);

            foreach (var item in rst[0].Items)
            {
                if (item.Type == "frame")
                {
                    foreach (var item2 in item.Items)
                    {
                        if (item2.Type == "sku_radio") {
                            sizeDic.Add(item2.ID, item2);
                        }
                        else if (item2.Type == "sku_size")
                        {
                            
                            foreach (var opt in item2.Options)
                            {
                                // The loop runs backwards because Sizestrsl shrinks inside it;
                                // with distinct texts, removing the matched entry does not shift
                                // the entries still to be visited.
                                for (int i = Sizestrsl.Count - 1; i >= 0; i--)
                                {
                                    string skeSize = Sizestrsl[i];
                                    if (opt.Text == skeSize)
                                    {
                                        // The first match for a sku_size control creates its
                                        // entry. At that moment the options under the dictionary's
                                        // first key are pruned to those whose Value occurs inside
                                        // this control's ID. For a Dictionary that has only had
                                        // additions, the first key is normally the earliest added,
                                        // so with a sku_radio stored earlier the radio is pruned.
                                        // Example: radio options "A" and "B" and a size ID
                                        // containing only "B" leave just "B". If the new entry is
                                        // itself the first key, it has no options yet and nothing
                                        // is removed.
                                        if (!sizeDic.ContainsKey(item2.ID))
                                        {
                                            sizeDic.Add(item2.ID, new UIControl());
                                            for (int j = sizeDic[sizeDic.Keys.First()].Options.Count - 1; j >= 0; j--) {
                                                UIControl ctr = sizeDic[sizeDic.Keys.First()];
                                                if (item2.ID.IndexOf(ctr.Options[j].Value) == -1)
                                                {
                                                    sizeDic[sizeDic.Keys.First()].Options.RemoveAt(j);
                                                }
                                            }
                                        }
                                        sizeDic[item2.ID].Options.Add(opt);
                                        Sizestrsl.Remove(skeSize);
                                    }
                                }
                                
                            }
                            
                        }
                        else if (item2.Type == "sku_custom_size")
                        {
                            // Every text still in Sizestrsl becomes a custom option with the
                            // shared size code; on a new instance, leftover "XXL" becomes
                            // "-20001".
                            if (!sizeDic.ContainsKey(item2.ID))
                            {
                                sizeDic.Add(item2.ID, new UIControl());
                            }
                            foreach (string item3 in Sizestrsl)
                            {
                                Option opt = new Option();
                                opt.Text = item3;
                                if (SizeCusDic.ContainsKey(item3))
                                {
                                    opt.Value = SizeCusDic[item3];
                                }
                                else
                                {
                                    SizeIndex++;
                                    opt.Value = "-" + SizeIndex.ToString();
                                    SizeCusDic.Add(item3, opt.Value);
                                }
                                sizeDic[item2.ID].Options.Add(opt);
                            }
                        }
                        else if (item2.Type == "size_template")
                        {
                            // A size_template node is passed through unchanged, once per ID.
                            if (!sizeDic.ContainsKey(item2.ID))
                            {
                                sizeDic.Add(item2.ID, item2);
                            }
                        }
                    }
                }
            }
            return sizeDic;
        }



        /// <summary>
        /// 创建自定义颜色
        /// </summary>
        /// <param name="Colors"></param>
        /// <returns></returns>
        public List<ColorDef> GetColorDef(string Colors) {
            // Only the first sku_color_new control directly under the 宝贝规格 node is used, and as in
            // GetOtherDef a match for that title must exist. Without such a control the result is
            // empty even when color texts were given. Each text is looked up across all color
            // groups, and the first ColorDef with exactly that Text is returned. Unknown texts get
            // codes from ColorIndex, so on a new instance the first one is "-10001".
            string[] Colorstrs = Colors.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            List<ColorDef> ColorList = new List<ColorDef>();
            List<UIControl> rst = this.SmartMatch("宝贝规格", true);
            UIControl ctrlColors = null;
            foreach (UIControl ctrl in rst[0].Items)
            {
                if (ctrl.Type == "sku_color_new") {
                    ctrlColors = ctrl;
                    break;
                }
            }
            if (ctrlColors == null) {
                return ColorList;
            }
            if (rst != null && rst.Count > 0)
            {
                foreach (string item in Colorstrs)
                {
                    bool isok = false;
                    
                    foreach (ColorGroup group in ctrlColors.ColorGroups)
                    {
                        foreach (ColorDef def in group.Colors)
                        {
                            if (def.Text == item)
                            {
                                ColorList.Add(def);
                                isok = true;
                                break;
                            }
                        }
                        if (isok) { break; }
                    }


                    if (!isok)
                    {
                        ColorDef def = new ColorDef();
                        def.Text = item;
                        if (ColorCusDic.ContainsKey(item))
                        {
                            def.Value = ColorCusDic[item];
                        }
                        else {
                            ColorIndex++;
                            def.Value = "-" + ColorIndex.ToString();
                            ColorCusDic.Add(def.Text, def.Value);
                        }
                        ColorList.Add(def);
                    }
                }
            }
            return ColorList;
        }
        /// <summary>
        /// 获取保存的数据
        /// </summary>
        /// <param name="uiCs"></param>
        /// <returns></returns>
        public string GetSubmitStr(List<UIControl> uiCs,GoodInfo goodInfo)
        {
            // Produces the comma-joined members of a JSON object, without the enclosing braces,
            // from the first node of uiCs. A direct child that is a leaf or a frame is formatted
            // itself; any other child is treated as a group, and its own children are formatted
            // instead, one level deep only. Values come from goodInfo.PropertyDic, looked up by
            // the control's title, and empty fragments are left out. Example: fragments "a":"x"
            // and "b":[] give "a":"x","b":[]. A null or empty uiCs gives an empty string.
            string str = "";
            if (uiCs != null && uiCs.Count > 0)
            {
                foreach (var uic in uiCs[0].Items)
                {
                    if (uic.Items.Count == 0 || uic.Type=="frame")
                    {
                        string value = BaseTools.FindValue(uic.Title, goodInfo.PropertyDic);
                        string str2 = GetSubmitStr2(uic, value,goodInfo);
                        // Empty fragments mean "skip".
                        if (str2 != "") {
                            if (str == "")
                            {
                                str = str2;
                            }
                            else
                            {
                                str += "," + str2;
                            }
                        }
                    }
                    else
                    {

                        foreach (var uic2 in uic.Items)
                        {
                            string value = BaseTools.FindValue(uic2.Title, goodInfo.PropertyDic);
                            string str2 = GetSubmitStr2(uic2, value, goodInfo);
                            if (str2 != "")
                            {
                                if (str == "")
                                {
                                    str = str2;
                                }
                                else
                                {
                                    str += "," + str2;
                                }
                                
                        }
                        }
                    }
                    
                }
                
            }

            return str;
        }

        /// <summary>
        /// Formats one control as "ID":value, choosing the value layout by control type. Several
        /// types end with return "" and so add nothing to the string GetSubmitStr builds.
        /// </summary>
        protected string GetSubmitStr2(UIControl uic,string value,GoodInfo goodInfo) {
            string str = "\""+ uic.ID + "\"";

            // Required is compared as text, so only "true" in any letter case makes a control
            // required. An optional control with no value is skipped. A required one is still
            // formatted with an empty value, which for option lists means taking the defaults
            // chosen below.
            if (uic.Required.ToLower() != "true" && value == "") {
                return "";
            }
            str += ":";
            switch (uic.Type)
            {
                case "combobox":
                    #region 获取下拉框的数据存储格式
                    // The 20000 property is resolved live: the value is sent as the query text
                    // together with CateID. Line breaks and every space are stripped from the
                    // reply before the data array is cut out. Because the reply has lost its
                    // spaces, the comparison below removes them from the value too, so a value
                    // "Brand X" matches an entry whose text was "Brand X" or "BrandX".
                    if (uic.ID == "prop_20000")
                    {
                        
                        BaseToolsCls bls = new BaseToolsCls();
                        string purl = "https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&pid=20000&catId=" + CateID + "&module=query&q="+ value + "&mode=search";
                        string rsd = bls.OpenUrl(purl, "get", "", true, null, System.Text.Encoding.GetEncoding("utf-8")).Replace("\r", "").Replace("\n", "").Replace(" ", "");

                        string a = "data\":[";
                        string b = "]";
                        List<string> Inputs = BaseTools.str_FindStr(rsd, a, b, 0, true, false, false, "[", "]", "", "");
                        // A reply without a "data":[ ... ] section (a failed request, say) has no
                        // live entries, and the static options below are used.
                        List<object> BaseList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<object>>(Inputs.Count > 0 ? Inputs[0] : "[]");
                        bool isok = false;
                        // Entries are tried in order, and the first whose text matches wins. An
                        // entry that fails to parse, or lacks a "text" or "value" key, throws
                        // inside the try; the empty catch then moves on to the next entry.
                        foreach (var vs in BaseList)
                        {
                            Dictionary<string, object> tSPanelUIC = null;
                            try
                            {
                                tSPanelUIC = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(vs.ToString());

                                if (tSPanelUIC["text"].ToString().Replace(" ", "") == value.Replace(" ", ""))
                                {

                                    str += "{\"value\":\"" + tSPanelUIC["value"].ToString() + "\",\"text\":\"" + value + "\"}";
                                    // An entry with a non-empty "async" object brings extra
                                    // controls. Each is formatted like any other control, using
                                    // goodInfo, and appended after a comma, so the result holds
                                    // the brand member followed by sibling members, as in
                                    // "prop_20000":{...},"x":"y".
                                    if (tSPanelUIC.ContainsKey("async") && tSPanelUIC["async"] != null && tSPanelUIC["async"].ToString() != "{}")
                                    {
                                        TaobaoTools ttls = new TaobaoTools();
                                        List<UIControl> vls = ttls.getExControls(tSPanelUIC["async"].ToString());
                                        foreach (var vl in vls)
                                        {
                                            string vl1 = BaseTools.FindValue(vl.Title, goodInfo.PropertyDic);
                                            string vl2 = this.GetSubmitStr2(vl, vl1,goodInfo);
                                            if (vl2 != "")
                                            {
                                                if (str == "")
                                                {
                                                    str = vl2;
                                                }
                                                else
                                                {
                                                    str += "," + vl2;
                                                }
                                            }

                                        }
                                    }
                                    isok = true;
                                    break;
                                }
                            }
                            catch
                            {

                            }
                        }
                        // With no live match, the first static option is used, or value -1 with
                        // the given text when the control has no options.
                        if (!isok)
                        {
                            if (uic.Options.Count > 0)
                            {
                                str += "{\"value\":\"" + uic.Options[0].Value + "\",\"text\":\"" + uic.Options[0].Text + "\"}";
                            }
                            else
                            {
                                str += "{\"value\":\"-1\",\"text\":\"" + value + "\"}";
                            }
                        }
                       
                    }
                    else
                    {
                        // Ordinary combobox: the first option whose text contains the value is
                        // taken, so "Blue" matches "Light Blue"; with an empty value the very
                        // first option is taken. If the chosen option carries linked controls in
                        // Items, their members are appended after the choice, in the same way as
                        // the async controls above.
                        bool isok = false;
                        foreach (Option opt in uic.Options)
                        {
                            if (opt.Text.IndexOf(value) >= 0 || value == "")
                            {
                                isok = true;
                                str += "{\"value\":\"" + opt.Value + "\",\"text\":\"" + opt.Text + "\"}";
                                //带有超链菜单
                                if (opt.Items != null && opt.Items.Count > 0)
                                {
                                    foreach (var ctrl in opt.Items)
                                    {
                                        string value2 = BaseTools.FindValue(ctrl.Title, goodInfo.PropertyDic);
                                        string str2 = GetSubmitStr2(ctrl, value2, goodInfo);
                                        if (str2 != "")
                                        {
                                            if (str == "")
                                            {
                                                str = str2;
                                            }
                                            else
                                            {
                                                str += "," + str2;
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        }
                        // When no option contains the value, a key property keeps the typed text
                        // with value -1, matching the editable drop-down that GetPropCtrl2 gives
                        // key properties. Any other control falls back to its first option, or to
                        // -1 when it has none.
                        if (!isok && uic.IsKeyProp)
                        {
                            str += "{\"value\":\"-1\",\"text\":\"" + value + "\"}";
                            isok = true;
                        }
                        if (!isok)
                        {
                            if (uic.Options.Count > 0)
                            {
                                str += "{\"value\":\"" + uic.Options[0].Value + "\",\"text\":\"" + uic.Options[0].Text + "\"}";
                            }
                            else
                            {
                                str += "{\"value\":\"-1\",\"text\":\"" + value + "\"}";
                            }
                        }
                    }

                    break;
                #endregion
                // Text, date and measurement values are written as one quoted string, exactly as
                // found.
                case "text":
                

                    str += "\"" + value + "\"";

                    break;
                case "pop_multiple":
                    #region  获取多选的数据存储格式

                    // An option is listed once if its text contains any of the comma-separated
                    // pieces, and the list follows option order, not input order. Example: options
                    // A, B, C with value "C,A" give [A, C]. An empty value becomes one empty piece
                    // and, through the value == "" test, selects every option. Each entry carries
                    // value, an empty remark and text.
                    string[] strs = value == "" ? new string[] { "" } : value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    string sal_Proper = "";
                    foreach (Option opt in uic.Options)
                    {
                        foreach (var item in strs)
                        {
                            if (opt.Text.IndexOf(item) >= 0 || value == "")
                            {
                                if (sal_Proper == "")
                                {
                                    sal_Proper += "{\"value\":\"" + opt.Value + "\",\"remark\":\"\",\"text\":\"" + opt.Text + "\"}";
                                }
                                else
                                {
                                    sal_Proper += ",{\"value\":\"" + opt.Value + "\",\"remark\":\"\",\"text\":\"" + opt.Text + "\"}";
                                }
                                break;
                            }
                        }
                        
                    }
                    str += "[" + sal_Proper + "]";
                    break;
                #endregion
                case "checkbox_props":
                    #region 获取多复选的数据存储格式
                    // Same matching and output as pop_multiple, over the checkbox options.
                    strs = value == "" ? new string[] { "" } : value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    sal_Proper = "";
                    foreach (Option opt in uic.Options)
                    {
                        foreach (var item in strs)
                        {
                            if (opt.Text.IndexOf(item) >= 0 || value == "")
                            {
                                if (sal_Proper == "")
                                {
                                    sal_Proper += "{\"value\":\"" + opt.Value + "\",\"remark\":\"\",\"text\":\"" + opt.Text + "\"}";
                                }
                                else
                                {
                                    sal_Proper += ",{\"value\":\"" + opt.Value + "\",\"remark\":\"\",\"text\":\"" + opt.Text + "\"}";
                                }
                                break;
                            }
                        }
                        
                    }
                    str += "[" + sal_Proper + "]";
                    #endregion
                    break;
                case "dateTimePicker":
                    str += "\"" + value + "\"";
                    break;
                // dateRange, like the later cases that return an empty string, adds nothing here,
                // and GetSubmitStr drops the empty result.
                case "dateRange":
                    return "";
                case "measureProps":
                    str += "\"" + value + "\"";
                    break;
                case "material_content":
                    #region  获取材质成分的数据存储格式
                    string sal_markeProper = "";
                    string[] temp = null;
                    if (value.IndexOf(",") > 0)
                    {
                        temp = value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    }
                    else if (value.IndexOf(",") == -1)
                    {
                        if (value.IndexOf("%") > 0)
                        {
                            temp = value.Split("%".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        }
                        else {
                            MessageBox.Show("材质成分解析异常1:" + value);
                        }
                    }
                    else {
                        MessageBox.Show("材质成分解析异常2:" + value);
                    }
                    string proper = "";
                    string prop = "";
                    foreach (var item in temp ?? new string[0])
                    {
                        string[] t1 = null;
                        if (item.IndexOf(":") > 0)
                        {
                            t1 = item.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            proper = t1[0];
                            prop = t1[1];
                        }
                        else
                        {
                            foreach (char c in item.ToCharArray())
                            {
                                if (c >= '0' && c <= '9')
                                {
                                    proper = item.Substring(0, item.IndexOf(c));
                                    prop = item.Substring(item.IndexOf(c));
                                    break;
                                }
                            }
                            
                        }


                        foreach (Option opt in uic.Options)
                        {
                            if (opt.Text.Trim() == proper)
                            {
                                if (sal_markeProper == "")
                                {
                                    sal_markeProper += "{\"value\":\"" + opt.Text + "\",\"content\":\"" + (prop == "" ? "0" : prop) + "\"}";
                                }
                                else
                                {
                                    sal_markeProper += ",{\"value\":\"" + opt.Text + "\",\"content\":\"" + (prop == "" ? "0" : prop) + "\"}";
                                }
                            }
                        }

                    }
                    str += "[" + sal_markeProper + "]";
                    #endregion
                    return "";
                case "sku_color_new":
                    #region  获取自定义颜色的数据存储格式
                    return "";
                    #endregion
                case "frame":
                    return "";
                case "sku_listbox":
                    #region  
                    // Same matching and output as pop_multiple, against the sku_listbox options.
                    strs = value == "" ? new string[] { "" } : value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    sal_Proper = "";
                    foreach (Option opt in uic.Options)
                    {
                        foreach (var item in strs)
                        {
                            if (opt.Text.IndexOf(item) >= 0 || value == "")
                            {
                                if (sal_Proper == "")
                                {
                                    sal_Proper += "{\"value\":\"" + opt.Value + "\",\"remark\":\"\",\"text\":\"" + opt.Text + "\"}";
                                }
                                else
                                {
                                    sal_Proper += ",{\"value\":\"" + opt.Value + "\",\"remark\":\"\",\"text\":\"" + opt.Text + "\"}";
                                }
                                break;
                            }
                        }
                    }
                    str += "[" + sal_Proper + "]";
                    #endregion
                    break;
                case "skuMeasure":
                    return "";
                case "sku":
                    return "";
                case "saleprop_custom":
                    return "";
                case "propWrap":
                    return "";
                // An unknown type gives an empty fragment, which the callers skip.
                default:
                    Console.WriteLine("未识别的类型:" + uic.Type + "," + uic.Title);
                    return "";
            }
            return str;
        }


        /// <summary>
        /// 获取控件
        /// </summary>
        /// <param name="title"></param>
        /// <param name="isGorup"></param>
        /// <param name="ColNum"></param>
        /// <param name="BaseWidth"></param>
        /// <returns></returns>
        public List<Control> GetPropCtrl(string title, Boolean isGorup,int ColNum, int BaseWidth, GoodInfo goodInfo)
        {
            // Lays out the matched node's controls in ColNum columns of width BaseWidth. As in
            // GetSubmitStr, leaves and frames under the first matched node are built directly, and
            // other children are expanded one level. The returned list is flat: each panel is
            // followed by its sub-panels, all already positioned, and the caller adds them to a
            // container. Controls for which GetPropCtrl2 returns null are skipped. A ColNum below
            // 1 makes SmartAddControl fail on its first call.
            List<List<Control>> ColList = new List<List<Control>>();
            for (int i = 0; i < ColNum;i++) {
                ColList.Add(new List<Control>());
            }
            List<Control> ctrlList = new List<Control>();
            List<UIControl> rst = this.SmartMatch(title, isGorup);
            if (rst != null && rst.Count > 0)
            {

                foreach (UIControl ctrl in rst[0].Items)
                {
                    if (ctrl.Items.Count == 0 || ctrl.Type == "frame")
                    {
                        string value = BaseTools.FindValue(ctrl.Title, goodInfo.PropertyDic);
                        // The initial value comes from goodInfo.PropertyDic by title, so values
                        // already known for the product appear pre-filled.
                        Control sctrl =  GetPropCtrl2(ctrl, value, BaseWidth,goodInfo);
                        if (sctrl != null) {
                            SmartAddControl(sctrl, ref ColList);
                            ctrlList.Add(sctrl);
                            if (sctrl is PtPanel)
                            {
                                PtPanel pl = (PtPanel)sctrl;
                                foreach (PtPanel subctrl in pl.SubPtPanel) {
                                    ctrlList.Add(subctrl);
                                }
                            }
                        }
                    }
                    else
                    {

                        foreach (UIControl uic in ctrl.Items)
                        {
                            string value = BaseTools.FindValue(uic.Title, goodInfo.PropertyDic);
                            Control sctrl = GetPropCtrl2(uic, value, BaseWidth, goodInfo);
                            if (sctrl != null)
                            {
                                SmartAddControl(sctrl, ref ColList);
                                ctrlList.Add(sctrl);
                                if (sctrl is PtPanel)
                                {
                                    PtPanel pl = (PtPanel)sctrl;
                                    foreach (PtPanel subctrl in pl.SubPtPanel)
                                    {
                                        ctrlList.Add(subctrl);
                                    }
                                }
                            }
                        }
                    }


                }
            }

            return ctrlList;
        }
        
        protected Control GetPropCtrl2(UIControl uic,string value,int BaseWidth,GoodInfo goodInfo) {
            
            // Builds one PtPanel for a control description: a 30-high panel of BaseWidth carrying
            // ID, Title and Type, with the UIControl itself in Tag. Every event handler below
            // reads that Tag back. Types that need more room set a larger Height, and each bottom
            // note adds 20 at the end. saleprop_custom and unknown types give null.
            PtPanel ptp = new PtPanel();
            ptp.ID = uic.ID;
            ptp.Title = uic.Title;
            ptp.Type = uic.Type;
            ptp.BackColor = Color.Transparent;
            ptp.Width = BaseWidth;
            ptp.Height = 30;
            ptp.Tag = uic;
            Label lbl = new Label();
            Label lblstart = new Label();
            //若必填项目
            if (uic.Required.ToLower() == "true")
            {
                lblstart.Text = "*";
                lblstart.Left = 3;
                lblstart.Top = 5;
                lblstart.ForeColor = Color.Red;
                lblstart.AutoSize = true;
                ptp.Controls.Add(lblstart);

                lbl.Left = 12;
                ptp.Required = true;
            }
            else
            {
                lbl.Left = 3;
                ptp.Required = false;
            }
            lbl.Text = uic.Title.Trim();
            lbl.AutoSize = true;
            // Titles longer than seven characters get a fixed 85-wide, 30-high label so they wrap
            // instead of pushing the input to the right. The Top of 1 set here is then overridden
            // by the common Top of 5.
            if (lbl.Text.Length > 7)
            {
                lbl.AutoSize = false;
                lbl.Top = 1;
                lbl.Width = 85;
                lbl.Height = 30;
            }
            lbl.Top = 5;
            ptp.Controls.Add(lbl);
            
            
            switch (uic.Type)
            {
                case "combobox":
                    #region 生成下拉框
                    // Brand field: a read-only text box plus a 选择 button that carries CateID in
                    // Tag; choosing happens in ButPP_Click. Extra controls that the remote query
                    // attaches to the current brand become sub-panels. They are not added to this
                    // panel's Controls; SmartAddControl and GetPropCtrl place them under it and
                    // list them.
                    if (uic.ID == "prop_20000")
                    {
                        TextBox txt = new TextBox();
                        txt.Left = lbl.Left + lbl.Width + 5;
                        txt.Top = 1;
                        txt.Width = ptp.Width - lbl.Left - lbl.Width - 80;
                        txt.Text = value;
                        txt.ReadOnly = true;
                        Button but = new Button();
                        but.Top = 2;
                        but.Left = txt.Left + txt.Width + 5;
                        but.Width = 50;
                        but.Height = 22;
                        but.Text = "选择";
                        but.Click += new EventHandler(ButPP_Click);
                        but.Tag = this.CateID;
                        ptp.Controls.Add(txt);
                        ptp.Controls.Add(but);
                        List<UIControl> uICs = getBrandExCtrl(value);
                        foreach (UIControl u in uICs)
                        {
                            string value2 = BaseTools.FindValue(u.Title, goodInfo.PropertyDic);
                            PtPanel subPl = (PtPanel)this.GetPropCtrl2(u, value2, ptp.Width, goodInfo);
                            ptp.SubPtPanel.Add(subPl);
                        }
                    }
                    else
                    {
                        // A blank first item stands for no choice, so option indices start at 1.
                        // Cb_SelectedIndexChanged trims this item to an empty text and clears the
                        // panel.
                        ComboBox cob2 = new ComboBox();
                        cob2.Items.Add(" ");
                        foreach (var v in uic.Options)
                        {
                            int cb_index = cob2.Items.Add(v.Text);
                            // Preselection happens before SelectedIndexChanged is hooked up, so
                            // the handler does not run now. VText, Value and the linked sub-panels
                            // are therefore set here directly.
                            if (value != "" && value == v.Text)
                            {
                                cob2.SelectedIndex = cb_index;
                                ptp.Text = v.Text;
                                ptp.Value = v.Value;
                                #region 若有超链，则列出超链菜单
                                if (v.Items != null && v.Items.Count > 0)
                                {
                                    foreach (UIControl u in v.Items)
                                    {
                                        string value2 = BaseTools.FindValue(u.Title, goodInfo.PropertyDic);
                                        PtPanel subPl = (PtPanel)this.GetPropCtrl2(u, value2, ptp.Width, goodInfo);
                                        ptp.SubPtPanel.Add(subPl);
                                    }
                                }
                                #endregion
                            }
                        }
                        // Key properties get an editable drop-down so a value outside the list can
                        // be typed, which matches the -1 fallback in GetSubmitStr2; other controls
                        // allow only listed choices.
                        if (uic.IsKeyProp)
                        {
                            cob2.DropDownStyle = ComboBoxStyle.DropDown;
                        }
                        else
                        {
                            cob2.DropDownStyle = ComboBoxStyle.DropDownList;
                        }
                        // The option list is kept in Tag so the handler can map the chosen text
                        // back to its Option.
                        cob2.Tag = uic.Options;
                        cob2.Left = lbl.Left + lbl.Width + 5;
                        cob2.Top = 1;
                        cob2.Width = ptp.Width - lbl.Width - 20 - lbl.Left;
                        cob2.Name = uic.ID;
                        cob2.SelectedIndexChanged += new EventHandler(Cb_SelectedIndexChanged);
                        ptp.Controls.Add(cob2);
                    }


                    break;
                #endregion
                case "text":
                    #region 文本框
                    TextBox txt1 = new TextBox();
                    txt1.Left = lbl.Left + lbl.Width + 5;
                    txt1.Top = 1;
                    // The width leaves 50 pixels for a byte counter, 40 for a unit label, and 20
                    // otherwise.
                    if (uic.MaxLength > 0)
                    {
                        txt1.Width = ptp.Width - lbl.Width - 50 - lbl.Left;
                    }
                    else if (uic.Unit != "")
                    {
                        txt1.Width = ptp.Width - lbl.Width - 40 - lbl.Left;
                    }
                    else
                    {
                        txt1.Width = ptp.Width - lbl.Width - 20 - lbl.Left;
                    }
                    txt1.Text = value;
                    txt1.TextChanged += new EventHandler(Tx_TextChanged);
                    ptp.Controls.Add(txt1);
                    if (uic.MaxLength > 0)
                    {
                        Label lbl1 = new Label();
                        lbl1.Top = 3;
                        lbl1.Left = txt1.Left + txt1.Width + 5;
                        // The counter counts bytes in Encoding.Default, not characters, and
                        // Tx_TextChanged finds it through its Tag "MaxLength" to update it. With
                        // an ASCII-compatible code page, text "abc" and MaxLength 60, it reads
                        // 3/60.
                        lbl1.Text = Encoding.Default.GetBytes(txt1.Text).Length + "/" + uic.MaxLength;
                        lbl1.AutoSize = true;
                        lbl1.Tag = "MaxLength";
                        ptp.Controls.Add(lbl1);
                    }
                    else if (uic.Unit.Trim() != "")
                    {
                        Label lbl1 = new Label();
                        lbl1.Top = 3;
                        lbl1.Left = txt1.Left + txt1.Width + 5;
                        lbl1.Text = uic.Unit.Trim();
                        lbl1.AutoSize = true;
                        ptp.Controls.Add(lbl1);
                    }
                    break;
                #endregion
                case "pop_multiple":
                    #region 多选框
                    // Multi-select: the 设置 button opens the picker in But_Click, and the chosen
                    // texts appear in the read-only multi-line box below the title, which fills
                    // the 100-high panel.
                    ptp.Height = 100;
                    Button but1 = new Button();
                    but1.Top = 2;
                    but1.Left = lbl.Left + lbl.Width + 5;
                    but1.Width = 50;
                    but1.Height = 22;
                    but1.Text = "设置";
                    but1.Click += new EventHandler(But_Click);
                    but1.Tag = uic;
                    TextBox txt2 = new TextBox();
                    txt2.Multiline = true;
                    txt2.Top = lbl.Height + 15;
                    txt2.Left = 10;
                    txt2.Height = ptp.Height - lbl.Height - 20;
                    txt2.Width = ptp.Width - 20;
                    txt2.ReadOnly = true;
                    txt2.Text = value;
                    ptp.Controls.Add(txt2);
                    ptp.Controls.Add(but1);
                    break;
                #endregion
                case "checkbox_props":
                    #region 多复选框
                    ListView listItem = new ListView();
                    listItem.Top = lbl.Height + 15;
                    listItem.Left = 10;
                    listItem.Width = ptp.Width - 20;
                    listItem.View = View.List;
                    listItem.Scrollable = false;
                    listItem.CheckBoxes = true;
                    // An item is checked only when a comma piece of the value equals its text
                    // exactly, which is stricter than the containment test GetSubmitStr2 uses for
                    // this type.
                    string[] temp = value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (Option listOption in uic.Options)
                    {
                        ListViewItem LVItem = new ListViewItem();
                        LVItem.Text = listOption.Text;
                        LVItem.Tag = listOption.Value;
                        listItem.Items.Add(LVItem);
                        foreach (String t in temp)
                        {
                            if (t != "" && t == listOption.Text)
                            {
                                LVItem.Checked = true;
                                break;
                            }
                        }
                    }
                    // Each item gets 15 pixels plus 17 overall, with scrolling off: for 4 options
                    // the list is 77 high and the panel 104. ItemChecked is hooked only after the
                    // initial checks, so preselection raises no event.
                    listItem.Height = listItem.Items.Count * 15 + 17;
                    listItem.ItemChecked += new ItemCheckedEventHandler(Lv_ItemChecked);
                    ptp.Height = listItem.Height + 27;
                    ptp.Controls.Add(listItem);
                    break;
                #endregion
                case "dateTimePicker":
                    #region 时间框
                    DateTimePicker dtp = new DateTimePicker();
                    dtp.Left = lbl.Left + lbl.Width + 5;
                    dtp.Top = 1;
                    dtp.Width = ptp.Width - lbl.Width - 20 - lbl.Left;
                    // Dtp_TextChanged records each later change of the date.
                    dtp.TextChanged += new EventHandler(Dtp_TextChanged);
                    ptp.Controls.Add(dtp);
                    break;
                #endregion
                case "dateRange":
                    #region 时间段
                    // Date range: two pickers tagged 1 (start) and 2 (end) so Dtp2_TextChanged can
                    // tell them apart. The end picker sits under the start one, and the panel
                    // grows to 48.
                    DateTimePicker dtp1 = new DateTimePicker();
                    dtp1.Tag = 1;
                    dtp1.Left = lbl.Left + lbl.Width + 5;
                    dtp1.Top = 1;
                    dtp1.Width = ptp.Width - lbl.Width - 40 - lbl.Left;
                    dtp1.TextChanged += new EventHandler(Dtp2_TextChanged);
                    ptp.Controls.Add(dtp1);
                    Label lblTo = new Label();
                    lblTo.Text = "至";
                    lblTo.Top = 3;
                    lblTo.Left = dtp1.Left + dtp1.Width + 3;
                    lblTo.AutoSize = true;
                    ptp.Controls.Add(lblTo);
                    DateTimePicker dtp2 = new DateTimePicker();
                    dtp2.Tag = 2;
                    dtp2.Left = lbl.Left + lbl.Width + 5;
                    dtp2.Top = dtp1.Top + dtp1.Height + 3;
                    dtp2.Width = ptp.Width - lbl.Width - 40 - lbl.Left;
                    dtp2.TextChanged += new EventHandler(Dtp2_TextChanged);
                    ptp.Controls.Add(dtp2);
                    ptp.Height = 48;
                    break;
                #endregion
                case "measureProps":
                    #region 
                    TextBox txt3 = new TextBox();
                    if (value != "")
                    {
                        txt3.Text = value;
                    }
                    txt3.BackColor = Color.FromArgb(255, 255, 220);
                    txt3.Left = lbl.Left + lbl.Width + 5;
                    txt3.Top = 1;

                    if (uic.Unit != "")
                    {
                        txt3.Width = ptp.Width - lbl.Width - 40 - lbl.Left;
                    }
                    else
                    {
                        txt3.Width = ptp.Width - lbl.Width - 20 - lbl.Left;
                    }

                    // Tx_KeyPress limits the box to numbers, and Tx_TextChanged records its text.
                    txt3.KeyPress += new KeyPressEventHandler(Tx_KeyPress);
                    txt3.TextChanged += new EventHandler(Tx_TextChanged);
                    ptp.Controls.Add(txt3);
                    if (uic.Unit.Trim() != "")
                    {
                        Label lbl1 = new Label();
                        lbl1.Top = 3;
                        lbl1.Left = txt3.Left + txt3.Width + 5;
                        lbl1.Text = uic.Unit.Trim();
                        lbl1.AutoSize = true;
                        ptp.Controls.Add(lbl1);
                    }
                    break;
                #endregion
                case "material_content":
                    #region
                    // Parses the stored composition into name/percent rows. A value with a comma
                    // after its first character is split on commas. A value without commas but
                    // with a percent sign after the first character has its spaces removed and is
                    // split on %. Anything else, including an empty value, shows a parse message
                    // and leaves all five rows blank; message 2 appears only when the value starts
                    // with a comma.
                    string[] array = null;
                    if (value.IndexOf(",") > 0)
                    {
                        array = value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    }
                    else if (value.IndexOf(",") == -1)
                    {
                        if (value.IndexOf("%") > 0)
                        {
                            array = value.Replace(" ","").Split("%".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        }
                        else
                        {
                            MessageBox.Show("材质成分解析异常1:" + value);
                        }
                    }
                    else
                    {
                        MessageBox.Show("材质成分解析异常2:" + value);
                    }

                    for (int n = 0; n < 5; n++)
                    {
                        string prop = "";
                        string proper = "";
                        if (array != null && array.Length > n)
                        {
                            string[] t1 = null;
                            // A piece with a colon splits into name and percent. Without a colon,
                            // the name is the text before the first digit and the percent is
                            // everything from that digit on. Examples: "Cotton:60,Wool:40" gives
                            // Cotton/60 and Wool/40, and "Cotton60%Wool40%" splits into "Cotton60"
                            // and "Wool40" with the same result. A piece with no digit leaves both
                            // fields empty.
                            if (array[n].IndexOf(":") > 0)
                            {
                                t1 = array[n].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                proper = t1[0];
                                prop = t1[1];
                            }
                            else
                            {
                                foreach (char c in array[n].ToCharArray())
                                {
                                    if (c >= '0' && c <= '9')
                                    {
                                        proper = array[n].Substring(0, array[n].IndexOf(c));
                                        prop = array[n].Substring(array[n].IndexOf(c));
                                        break;
                                    }
                                }
                            }
                        }
                        // Each of the five rows is a material combobox, a percent box and a %
                        // label, placed at Top (combo height + 5) * n + 20, with the label 2
                        // lower. Cb2_SelectedIndexChanged and Tx3_Leave pair a combobox with its
                        // percent box by equal Top, so the two must keep the same vertical
                        // position.
                        ComboBox cob2 = new ComboBox();
                        cob2.Items.Add(" ");
                        foreach (var v in uic.Options)
                        {
                            cob2.Items.Add(v.Text);
                            if (v.Text == proper)
                            {
                                cob2.SelectedIndex = cob2.Items.Count - 1;
                                break;
                            }
                        }
                        cob2.Tag = uic.Options;
                        cob2.Left = lbl.Left;
                        cob2.Top = (cob2.Height + 5) * n + 20;
                        cob2.Width = ptp.Width - 70;
                        cob2.Name = uic.ID;
                        cob2.SelectedIndexChanged += new EventHandler(Cb2_SelectedIndexChanged);
                        ptp.Controls.Add(cob2);
                        TextBox txtRate = new TextBox();
                        txtRate.Name = "txtxtx" + n;
                        txtRate.Text = prop;
                        // The percent box stays disabled until a material is chosen in its row.
                        txtRate.Enabled = false;
                        txtRate.BackColor = Color.FromArgb(255, 255, 220);
                        txtRate.Left = cob2.Left + cob2.Width + 5;
                        txtRate.Top = (cob2.Height + 5) * n + 20;
                        txtRate.Width = ptp.Width - cob2.Width - cob2.Left - 30;
                        txtRate.KeyPress += new KeyPressEventHandler(Tx_KeyPress);
                        txtRate.Leave += new EventHandler(Tx3_Leave);
                        ptp.Controls.Add(txtRate);
                        Label lbl1 = new Label();
                        lbl1.Text = "%";
                        lbl1.Top = (cob2.Height + 5) * n + 22;
                        lbl1.Left = txtRate.Left + txtRate.Width + 3;
                        lbl1.AutoSize = true;
                        ptp.Controls.Add(lbl1);
                        ptp.Height = 150;
                    }
                    break;
                #endregion
                case "sku_color_new":
                    #region 颜色分类
                    // Colors come from goodInfo.Specification: every key equal to the title or
                    // containing 颜色 adds its color names, comma-joined, to the read-only box and
                    // VText. The dictionary of the last such key becomes ColorPic and the button's
                    // Tag. ButC_Click hands that dictionary to the color dialog, creating an empty
                    // one if none was found.
                    TextBox txtc1 = new TextBox();
                    txtc1.ReadOnly = true;
                    txtc1.BackColor = Color.FromArgb(255, 225, 225);
                    txtc1.Left = lbl.Left + lbl.Width + 5;
                    txtc1.Top = 1;
                    txtc1.Width = ptp.Width - lbl.Left - lbl.Width - 80;
                    ptp.Controls.Add(txtc1);
                    Dictionary<string, string> ColDic = null;
                    if (goodInfo != null && goodInfo.Specification != null)
                    {
                        foreach (string key in goodInfo.Specification.Keys)
                        {
                            
                            if (key == uic.Title || key.IndexOf("颜色") >= 0)
                            {
                                ColDic = goodInfo.Specification[key];
                                foreach (string cs in ColDic.Keys)
                                {
                                    if (txtc1.Text == "")
                                    {
                                        txtc1.AppendText(cs);
                                    }
                                    else
                                    {
                                        txtc1.AppendText("," + cs);
                                    }
                                }
                                ptp.VText = txtc1.Text;
                                ptp.ColorPic = ColDic;
                            }
                        }
                    }
                    Button butc1 = new Button();
                    butc1.Top = 1;
                    butc1.Left = txtc1.Left + txtc1.Width + 5;
                    butc1.Width = 70;
                    butc1.Height = 22;
                    butc1.Text = "选择颜色";
                    butc1.Click += new EventHandler(ButC_Click);
                    butc1.Tag = ColDic;
                    ptp.Controls.Add(butc1);
                    break;
                #endregion
                case "frame":
                    #region
                    // Only frames whose title contains 尺码 get a size picker. Sizes from matching
                    // Specification keys fill the read-only box, whose Tag keeps the size
                    // dictionary. The 选择尺码 button carries the frame's UIControl for ButSZ_Click.
                    // Other frames fall through to a panel holding just the title label.
                    if (uic.Title.IndexOf("尺码") >= 0)
                    {
                        TextBox txtc = new TextBox();
                        txtc.ReadOnly = true;
                        txtc.BackColor = Color.FromArgb(255, 225, 225);
                        txtc.Left = lbl.Left + lbl.Width + 5;
                        txtc.Top = 1;
                        txtc.Width = ptp.Width - lbl.Left - lbl.Width - 80;
                        ptp.Controls.Add(txtc);
                        if (goodInfo != null && goodInfo.Specification != null)
                        {
                            foreach (string key in goodInfo.Specification.Keys)
                            {
                                if (key == uic.Title || key.IndexOf("尺码") >= 0)
                                {
                                    Dictionary<string, string> SizeDic = goodInfo.Specification[key];
                                    foreach (string cs in SizeDic.Keys)
                                    {
                                        if (txtc.Text == "")
                                        {
                                            txtc.AppendText(cs);
                                        }
                                        else
                                        {
                                            txtc.AppendText("," + cs);
                                        }
                                    }
                                    txtc.Tag = SizeDic;
                                    ptp.VText = txtc.Text;
                                }
                            }
                        }
                        Button butsz = new Button();
                        butsz.Top = 1;
                        butsz.Left = txtc.Left + txtc.Width + 5;
                        butsz.Width = 70;
                        butsz.Height = 22;
                        butsz.Text = "选择尺码";
                        butsz.Click += new EventHandler(ButSZ_Click);
                        butsz.Tag = (uic);
                        ptp.Controls.Add(butsz);
                    }
                    else
                    {
                        Console.WriteLine("未识别的类型:" + uic.Type + "," + uic.Title);
                    }
                    break;
                #endregion
                case "sku_listbox":
                    #region 其他
                    // Like the color field, except that the Specification key must equal the title
                    // exactly; the button reuses But_Click, the same multi-select dialog as
                    // pop_multiple.
                    TextBox txtc2 = new TextBox();
                    txtc2.ReadOnly = true;
                    txtc2.BackColor = Color.FromArgb(255, 225, 225);
                    txtc2.Left = lbl.Left + lbl.Width + 5;
                    txtc2.Top = 1;
                    txtc2.Width = ptp.Width - lbl.Left - lbl.Width - 80;
                    ptp.Controls.Add(txtc2);
                    if (goodInfo != null && goodInfo.Specification != null)
                    {
                        foreach (string key in goodInfo.Specification.Keys)
                        {
                            if (key == uic.Title)
                            {
                                Dictionary<string, string> ListDic = goodInfo.Specification[key];
                                foreach (string cs in ListDic.Keys)
                                {
                                    if (txtc2.Text == "")
                                    {
                                        txtc2.AppendText(cs);
                                    }
                                    else
                                    {
                                        txtc2.AppendText("," + cs);
                                    }
                                }
                                txtc2.Tag = ListDic;
                                    ptp.VText = txtc2.Text;
                            }
                        }
                    }
                    Button butc2 = new Button();
                    butc2.Top = 1;
                    butc2.Left = txtc2.Left + txtc2.Width + 5;
                    butc2.Width = 70;
                    butc2.Height = 22;
                    butc2.Text = "选择设置";
                    butc2.Click += new EventHandler(But_Click);
                    butc2.Tag = uic;
                    ptp.Controls.Add(butc2);
                    break;
                #endregion
                case "sku":
                    #region sku
                    // SKU table: the columns are the header texts followed by the input texts.
                    // ButOK_Click finds the batch-fill boxes by Name and copies them into the last
                    // four columns of every row. The input columns must therefore end with price,
                    // stock, custom code and barcode, in that order. Only the price and stock
                    // boxes are limited to numbers.
                    ptp.Height = 350;

                    List<string> skutitles = new List<string>();
                    foreach (SkuSetting ss in uic.Sku_Headers)
                    {
                        skutitles.Add(ss.Text);
                    }

                    foreach (SkuSetting ss in uic.Sku_Inputs)
                    {
                        skutitles.Add(ss.Text);
                    }
                    Label lbls = new Label();
                    lbls.Text = "批量填充";
                    lbls.Top = lbl.Height + 20;
                    lbls.Left = 10;
                    lbls.AutoSize = true;
                    int txtW = 90;
                    TextBox txt4 = new TextBox();
                    txt4.Name = "txtPirce";
                    txt4.Top = lbls.Top - 3;
                    txt4.Left = lbls.Left + 60;
                    txt4.Width = txtW;
                    txt4.KeyPress += new KeyPressEventHandler(Tx_KeyPress);
                    TextBox txt5 = new TextBox();
                    txt5.Name = "txtStock";
                    txt5.Top = txt4.Top;
                    txt5.Left = txt4.Left + txt4.Width + 5;
                    txt5.Width = txtW;
                    txt5.KeyPress += new KeyPressEventHandler(Tx_KeyPress);
                    TextBox txt6 = new TextBox();
                    txt6.Name = "txtCusCode";
                    txt6.Top = txt4.Top;
                    txt6.Left = txt5.Left + txt5.Width + 5;
                    txt6.Width = txtW;
                    TextBox txt7 = new TextBox();
                    txt7.Name = "txtCodebar";
                    txt7.Top = txt4.Top;
                    txt7.Left = txt6.Left + txt6.Width + 5;
                    txt7.Width = txtW;
                    Button butok = new Button();
                    butok.Top = txt4.Top;
                    butok.Left = txt7.Left + txt7.Width + 5;
                    butok.Width = 70;
                    butok.Height = 22;
                    butok.Text = "确定";
                    butok.Click += new EventHandler(ButOK_Click);
                    DataGridView dgv = new DataGridView();
                    dgv.Top = lbls.Height + 35;
                    dgv.Left = 10;
                    dgv.Height = ptp.Height - lbls.Top - lbls.Height - 20;
                    dgv.Width = ptp.Width - 20;
                    foreach (string ss in skutitles)
                    {
                        dgv.Columns.Add(ss, ss);
                    }

                    ptp.Controls.Add(lbls);
                    ptp.Controls.Add(txt4);
                    ptp.Controls.Add(txt5);
                    ptp.Controls.Add(txt6);
                    ptp.Controls.Add(txt7);
                    ptp.Controls.Add(butok);
                    ptp.Controls.Add(dgv);
                    break;
                #endregion
                case "skuMeasure":
                    #region 其他
                    TextBox txtc4 = new TextBox();
                    txtc4.Left = lbl.Left + lbl.Width + 5;
                    txtc4.Top = 1;
                    txtc4.Width = ptp.Width - lbl.Left - lbl.Width - 80;
                    txtc4.ReadOnly = true;
                    txtc4.Text = value;
                    // The stored value is shown read-only and copied into VText.
                    ptp.VText = value;
                    Button butc4 = new Button();
                    butc4.Top = 1;
                    butc4.Left = txtc4.Left + txtc4.Width + 5;
                    butc4.Width = 70;
                    butc4.Height = 22;
                    butc4.Text = "设置";
                    ptp.Controls.Add(txtc4);
                    ptp.Controls.Add(butc4);
                    break;
                #endregion
                // saleprop_custom and unknown types yield null, which GetPropCtrl skips.
                case "saleprop_custom":
                    return null;
                default:
                    Console.WriteLine("未识别的类型:" + uic.Type + "," + uic.Title);
                    return null;
            }
            //在备注
            if (uic.Info != null && uic.Info.Count > 0)
            {
                // Each note positioned at the bottom grows the panel by 20 and sits 15 above its
                // new bottom, with HTML tags stripped; notes at any other position are ignored.
                foreach (Info IC in uic.Info)
                {
                    switch (IC.Pos)
                    {
                        case "bottom":
                            ptp.Height += 20;
                            Label lbl1 = new Label();
                            lbl1.Text = BaseTools.RemoveHTMLTag(IC.Text);
                            lbl1.ForeColor = Color.FromArgb(15, 15, 15);
                            lbl1.Left = 5;
                            lbl1.Top = ptp.Height - 15;
                            lbl1.AutoSize = true;
                            ptp.Controls.Add(lbl1);
                            break;
                    }
                }
            }
            return ptp;
        }
        /// <summary>
        /// Copies the four batch-fill boxes into every grid row. The boxes are recognised by Name,
        /// and cells are addressed from the end of each row: the last cell takes the barcode, then
        /// custom code, stock and price. A grid with fewer than four columns indexes before its
        /// first cell and throws.
        /// </summary>
        private void ButOK_Click(object sender, EventArgs e) {
            Button but = (Button)sender;
            PtPanel ptp = (PtPanel)but.Parent;
            UIControl uic = (UIControl)ptp.Tag;
            TextBox Pirce = null;
            String Price = "";
            String Stock = "";
            String CusCode = "";
            String Codebar = "";
            foreach (Control ctrl in ptp.Controls)
            {
                if (ctrl is TextBox)
                {
                    Pirce = (TextBox)ctrl;
                    if (Pirce.Name == "txtPirce")
                    {
                        Price = Pirce.Text;
                    }
                    else if (Pirce.Name == "txtStock")
                    {
                        Stock = Pirce.Text;
                    }
                    else if (Pirce.Name == "txtCusCode")
                    {
                        CusCode = Pirce.Text;
                    }
                    else if (Pirce.Name == "txtCodebar")
                    {
                        Codebar = Pirce.Text;
                    }
                }
            }
            foreach (Control ctrl in ptp.Controls)
            {
                if (ctrl is DataGridView)
                {
                    DataGridView dgv = (DataGridView)ctrl;
                    foreach (DataGridViewRow dr in dgv.Rows) {
                        dr.Cells[dr.Cells.Count-1].Value = Codebar;
                        dr.Cells[dr.Cells.Count - 2].Value = CusCode;
                        dr.Cells[dr.Cells.Count - 3].Value = Stock;
                        dr.Cells[dr.Cells.Count - 4].Value = Price;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the brand dialog, passing through FrmSelectBrand's static members this field's
        /// options (among options with the same text the first is kept), the current text and the
        /// category ID from the button Tag. Only on OK are the text, VText and Value taken from the
        /// chosen option and the linked sub-panels rebuilt; cancelling leaves the panel as it was.
        /// </summary>
        private void ButPP_Click(object sender, EventArgs e)
        {
            Button but = (Button)sender;
            PtPanel ptp = (PtPanel)but.Parent;
            UIControl uic = (UIControl)ptp.Tag;
            TextBox txt2 =null;
            // The first TextBox in the panel is the brand box, because it is added before any
            // other text box.
            foreach (Control ctrl in ptp.Controls)
            {
                if (ctrl is TextBox)
                {
                    txt2 = (TextBox)ctrl;break;
                }
            }
            FrmSelectBrand fs = new FrmSelectBrand();
            foreach (Option opt in uic.Options)
            {
                if (!fs.Options.ContainsKey(opt.Text))
                {
                    fs.Options.Add(opt.Text, opt);
                }
            }


            FrmSelectBrand.BrandStr = txt2.Text;
            FrmSelectBrand.CateID =but.Tag.ToString();
            if (fs.ShowDialog() == DialogResult.OK)
            {
                txt2.Text = FrmSelectBrand.BrandStr;
                ptp.VText = txt2.Text;
                Option opt = FrmSelectBrand.CurrOpt;
                ptp.Value = opt.Value;
                
                if (ptp.Parent != null)
                {
                    Control pcl = ptp.Parent;
                    #region 清除之前的子面板
                    // The old sub-panels are removed first, and every control below this panel in
                    // the same column (same Left) moves up by their total height; two 30-high
                    // sub-panels lift the rest by 60.
                    if (ptp.SubPtPanel != null && ptp.SubPtPanel.Count > 0)
                    {
                        int subpanelW = 0;
                        foreach (PtPanel pl in ptp.SubPtPanel)
                        {
                            subpanelW += pl.Height;
                            pcl.Controls.Remove(pl);
                        }
                        ptp.SubPtPanel.Clear();

                        foreach (Control ct in pcl.Controls)
                        {
                            if (ct.Top > ptp.Top && ct.Left == ptp.Left)
                            {
                                ct.Top = ct.Top - subpanelW;
                            }
                        }
                    }
                    #endregion
                    // New sub-panels are built with empty values and stacked directly under the
                    // panel, and the column below moves down by their combined height. The shift
                    // runs before AddRange, so the new sub-panels, not yet in the container, do
                    // not move with the rest.
                    if (opt.Items != null && opt.Items.Count > 0)
                    {
                        int subTop = 0;
                        foreach (UIControl u in opt.Items)
                        {
                            PtPanel subPl = (PtPanel)this.GetPropCtrl2(u, "", ptp.Width, new GoodInfo());
                            subPl.Left = ptp.Left;
                            subPl.Top = ptp.Top + ptp.Height + subTop;
                            subTop += subPl.Height;
                            ptp.SubPtPanel.Add(subPl);
                        }
                        foreach (Control ct in pcl.Controls)
                        {
                            if (ct.Top > ptp.Top && ct.Left == ptp.Left)
                            {
                                ct.Top += subTop;
                            }
                        }
                        pcl.Controls.AddRange(ptp.SubPtPanel.ToArray());
                    }
                }
                // The submit member becomes {"text","value"} for the chosen brand, replacing any
                // earlier one.
                ptp.SubmitStr = "\"" + ptp.ID + "\":";
                ptp.SubmitStr += "{\"text\":\"" + txt2.Text + "\",\"value\":\"" + ptp.Value + "\"}";

                ptp.RefreshValue();
                ptp.RefreshSubPanel();
            }
        }
        /// <summary>
        /// Choosing a material enables that row's percent box; going back to the blank item clears
        /// and disables it. The whole composition is then rebuilt from every row that has a
        /// material chosen, counting an empty percent as 0. VText holds name:percent pairs, Value
        /// holds value:percent pairs, and SubmitStr is a JSON array of {value: name, content:
        /// percent}. Example: Cotton 60 plus Wool with no percent give VText "Cotton:60,Wool:0".
        /// </summary>
        private void Cb2_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cob = (ComboBox)sender;
            PtPanel ptp = (PtPanel)cob.Parent;
            if (cob.SelectedIndex > 0)
            {
                foreach (Control ctrl in ptp.Controls)
                {
                    if (ctrl is TextBox)
                    {
                        if (ctrl.Top == cob.Top)
                        {
                            ctrl.Enabled = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach (Control ctrl in ptp.Controls)
                {
                    if (ctrl is TextBox)
                    {
                        if (ctrl.Top == cob.Top)
                        {
                            ctrl.Text = "";
                            ctrl.Enabled = false;
                            break;
                        }
                    }
                }
            }

            ptp.VText = "";
            ptp.Value = "";
            ptp.SubmitStr = "\"" + ptp.ID + "\":[";
            foreach (Control ctrl in ptp.Controls)
            {
                if (ctrl is ComboBox)
                {
                    ComboBox cob2 = (ComboBox)ctrl;
                    if (cob2.SelectedIndex > 0)
                    {
                        String ItmeText = (cob2.SelectedItem == null ? "" : cob2.SelectedItem.ToString().Trim());
                        foreach (Option opt in (List<Option>)cob2.Tag)
                        {
                            if (opt.Text.Trim() == ItmeText)
                            {
                                ptp.VText += opt.Text + ":";
                                ptp.Value += opt.Value + ":";
                                ptp.SubmitStr += "{\"value\":\"" + opt.Text + "\"";
                            }
                        }
                        foreach (Control c in ptp.Controls)
                        {
                            if (c is TextBox)
                            {
                                if (c.Top == cob2.Top)
                                {
                                    ptp.VText += (c.Text == "" ? "0" : c.Text) + ",";
                                    ptp.Value += (c.Text == "" ? "0" : c.Text) + ",";
                                    ptp.SubmitStr += ",\"content\":\"" + (c.Text == "" ? "0" : c.Text) + "\"},";
                                }
                            }
                        }
                    }
                }
            }
            // Each pair ends with a comma, so the last one is cut off. With nothing chosen, the
            // strings stay empty and SubmitStr becomes "ID":[].
            if (ptp.VText != "")
            {
                ptp.VText = ptp.VText.Substring(0, ptp.VText.LastIndexOf(","));
                ptp.Value = ptp.Value.Substring(0, ptp.Value.LastIndexOf(","));
                ptp.SubmitStr = ptp.SubmitStr.Substring(0, ptp.SubmitStr.LastIndexOf(","));
            }
            ptp.SubmitStr += "]";
            ptp.RefreshValue();
        }
        /// <summary>
        /// Checks the composition when a percent box loses focus by adding every non-empty text box
        /// in the panel as a decimal. A total over 100 is rejected with a message, and the box just
        /// left is cleared and focused again; 60 and 50 give 110 and are rejected. A total of 100
        /// or less rebuilds VText, Value and SubmitStr the same way Cb2_SelectedIndexChanged does.
        /// </summary>
        private void Tx3_Leave(object sender, EventArgs e) {
            TextBox txt = (TextBox)sender;
            PtPanel ptp = (PtPanel)txt.Parent;
            decimal tol = 0;
            foreach (Control ctr in ptp.Controls)
            {
                if (ctr is TextBox) {
                    if (ctr.Text != "")
                    {
                        tol += Convert.ToDecimal(ctr.Text);
                    }
                }
            }
            if (tol > 100) {
                MessageBox.Show("材质总量应为100%");
                txt.Text = "";
                txt.Focus();
            }
            else
            {
                ptp.VText = "";
                ptp.Value = "";
                ptp.SubmitStr = "\"" + ptp.ID + "\":[";
                foreach (Control ctrl in ptp.Controls)
                {
                    if (ctrl is ComboBox)
                    {
                        ComboBox cob2 = (ComboBox)ctrl;
                        if (cob2.SelectedIndex > 0)
                        {
                            String ItmeText = cob2.SelectedItem.ToString().Trim();
                            foreach (Option opt in (List<Option>)cob2.Tag)
                            {
                                if (opt.Text.Trim() == ItmeText)
                                {
                                    ptp.VText += opt.Text + ":";
                                    ptp.Value += opt.Value + ":";
                                    ptp.SubmitStr += "{\"value\":\"" + opt.Text + "\"";
                                    break;
                                }
                            }
                            foreach (Control c in ptp.Controls)
                            {
                                if (c is TextBox)
                                {
                                    if (c.Top == cob2.Top)
                                    {
                                        ptp.VText += (c.Text == "" ? "0" : c.Text) + ",";
                                        ptp.Value += (c.Text == "" ? "0" : c.Text) + ",";
                                        ptp.SubmitStr += ",\"content\":\"" + (c.Text == "" ? "0" : c.Text) + "\"},";
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                if (ptp.VText != "")
                {
                    ptp.VText = ptp.VText.Substring(0, ptp.VText.LastIndexOf(","));
                    ptp.Value = ptp.Value.Substring(0, ptp.Value.LastIndexOf(","));
                    ptp.SubmitStr = ptp.SubmitStr.Substring(0, ptp.SubmitStr.LastIndexOf(","));
                }
                ptp.SubmitStr += "]";
                ptp.RefreshValue();
            }
        }
        /// <summary>
        /// Number filter: digits and backspace (code 8) pass. A point passes only when the box is
        /// not empty and the text with a point appended still parses as a float. Under a culture
        /// whose decimal separator is a point, "12" accepts a point while "1.2" and an empty box do
        /// not. Every other key, minus signs included, is swallowed.
        /// </summary>
        private void Tx_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            e.Handled = true;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8)
            {
                e.Handled = false;
            }
            if (e.KeyChar == '.')
            {
                if (txt.Text.Length > 0)
                {
                    if (float.TryParse(txt.Text + e.KeyChar.ToString(), out float temp))
                    {
                        e.Handled = false;
                    }
                }
                else {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Records a single date: VText is the picker's displayed text, and SubmitStr holds its
        /// Value converted with DateTime.ToString, so the format follows the current culture.
        /// </summary>
        private void Dtp_TextChanged(object sender, EventArgs e)
        {
            DateTimePicker dtp = (DateTimePicker)sender;
            PtPanel ptp = (PtPanel)dtp.Parent;
            ptp.VText = dtp.Text;
            ptp.SubmitStr = "\"" + ptp.ID + "\":\"" + dtp.Value.ToString() + "\"";
            ptp.RefreshValue();
        }
        /// <summary>
        /// Shows the range as start~end in long date format, using the tags 1 and 2 set in
        /// GetPropCtrl2; a picker with any tag other than 1 is treated as the end.
        /// </summary>
        private void Dtp2_TextChanged(object sender, EventArgs e)
        {
            DateTimePicker dtp = (DateTimePicker)sender;
            PtPanel ptp = (PtPanel)dtp.Parent;
            string dstr1 = "";
            string dstr2 = "";
            foreach (Control ctrl in ptp.Controls)
            {
                if (ctrl is DateTimePicker)
                {
                    DateTimePicker dt = (DateTimePicker)ctrl;
                    if (dt.Tag.ToString() == "1")
                    {
                        dstr1 = dt.Value.ToLongDateString();
                    }
                    else
                    {
                        dstr2 = dt.Value.ToLongDateString();
                    }
                }
            }
            ptp.VText = dstr1 + "~" + dstr2;
            ptp.RefreshValue();
        }

        /// <summary>
        /// Rebuilds the panel from every checked item, not just the one that changed. VText and
        /// Value list the texts and the option values kept in Tag, each followed by a comma, and
        /// SubmitStr is an array of {text, value}. Only SubmitStr loses its final comma: with A (1)
        /// and B (2) checked, VText is "A,B,".
        /// </summary>
        private void Lv_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ListView lv = (ListView)sender;
            PtPanel ptp = (PtPanel)lv.Parent;
            string vl = "";
            string va = "";
            ptp.SubmitStr = "\"" + ptp.ID + "\":[";
            foreach (ListViewItem li in lv.CheckedItems)
            {
                vl = vl + li.Text + ",";
                va = va + li.Tag.ToString() + ",";
                ptp.SubmitStr += "{\"text\":\"" + li.Text + "\",\"value\":\"" + li.Tag.ToString() + "\"},";
            }
            ptp.VText = vl;
            ptp.Value = va;
            // With nothing checked, the prefix holds no comma unless the ID does, so the result
            // stays "ID":[].
            if (ptp.SubmitStr.LastIndexOf(",") > 0)
            {
                ptp.SubmitStr = ptp.SubmitStr.Substring(0, ptp.SubmitStr.LastIndexOf(","));
            }
            ptp.SubmitStr += "]";
            ptp.RefreshValue();
        }
        /// <summary>
        /// Stores the text as a quoted string and updates the byte counter tagged MaxLength. The
        /// count before the slash is replaced, and the limit after it is read back from the label
        /// itself. The label turns red when the count exceeds the limit: a 70-byte text against a
        /// limit of 60 shows 70/60 in red.
        /// </summary>
        private void Tx_TextChanged(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            PtPanel ptp = (PtPanel)txt.Parent;
            ptp.VText = txt.Text;
            ptp.SubmitStr = "\"" + ptp.ID + "\":\"" + txt.Text.ToString() + "\"";
            foreach (Control c in ptp.Controls)
            {
                if (c is Label)
                {
                    Label lb = (Label)c;
                    if (lb.Tag != null && lb.Tag.ToString() == "MaxLength")
                    {
                        int xx = Encoding.Default.GetBytes(txt.Text).Length;
                        lb.Text = xx + lb.Text.Substring(lb.Text.IndexOf("/"));
                        int yy = Convert.ToInt32(lb.Text.Substring(lb.Text.IndexOf("/") + 1));
                        if (xx > yy)
                        {
                            lb.ForeColor = Color.Red;
                        }
                        else
                        {
                            lb.ForeColor = Color.Black;
                        }
                    }
                }
            }
            ptp.RefreshValue();
        }


        /// <summary>
        /// Maps the chosen text back to its Option through the list in Tag, comparing trimmed
        /// texts, and stores the text, value and a {text, value} submit member. The linked
        /// sub-panels are then rebuilt as in ButPP_Click: old ones removed and the column below
        /// moved up, new ones built empty and stacked under the panel, the column moved down, and
        /// the new panels added to the container.
        /// </summary>
        private void Cb_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cob = (ComboBox)sender;
            string txt = cob.Text.Trim();
            PtPanel ptp = (PtPanel)cob.Parent;
            if (txt == "")
            {
                // The blank placeholder clears the choice, so nothing is submitted for it.
                ptp.VText = "";
                ptp.Value = "";
                ptp.SubmitStr = "";
                ptp.RefreshValue();
            }
            foreach (Option opt in (List<Option>)cob.Tag)
            {
                if (opt.Text.Trim() == txt)
                {
                    ptp.VText = opt.Text;
                    ptp.Value = opt.Value;
                    ptp.SubmitStr = "\"" + ptp.ID + "\":";
                    ptp.SubmitStr += "{\"text\":\"" + opt.Text + "\",\"value\":\"" + opt.Value + "\"}";
                    ptp.RefreshValue();
                    if (ptp.Parent != null)
                    {
                        Control pcl = ptp.Parent;
                        #region 清除之前的子面板
                        if (ptp.SubPtPanel != null && ptp.SubPtPanel.Count > 0)
                        {
                            int subpanelW = 0;
                            foreach (PtPanel pl in ptp.SubPtPanel)
                            {
                                subpanelW += pl.Height;
                                pcl.Controls.Remove(pl);
                            }
                            ptp.SubPtPanel.Clear();

                            foreach (Control ct in pcl.Controls)
                            {
                                if (ct.Top > ptp.Top && ct.Left == ptp.Left)
                                {
                                    ct.Top = ct.Top - subpanelW;
                                }
                            }
                        }
                        #endregion
                        if (opt.Items!=null && opt.Items.Count > 0)
                        {
                            int subTop = 0;
                            foreach (UIControl u in opt.Items) {
                                PtPanel subPl = (PtPanel)this.GetPropCtrl2(u,"",ptp.Width,new GoodInfo());
                                subPl.Left = ptp.Left;
                                subPl.Top = ptp.Top + ptp.Height + subTop;
                                subTop += subPl.Height;
                                ptp.SubPtPanel.Add(subPl);
                                

                            }
                            foreach (Control ct in pcl.Controls) {
                                if (ct.Top > ptp.Top && ct.Left == ptp.Left)
                                {
                                    ct.Top += subTop;
                                }
                            }
                            pcl.Controls.AddRange(ptp.SubPtPanel.ToArray());
                            ptp.RefreshSubPanel();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Opens the size dialog with the frame's UIControl from the button Tag and the panel's
        /// first text box, which the dialog is given to update. Whatever the dialog result,
        /// SubmitStr is then read from FrmSizeSelect's static SubmitStr.
        /// </summary>
        private void ButSZ_Click(object sender, EventArgs e) {
            TextBox txt = null;
            Button but = (Button)sender;
            PtPanel ptp = (PtPanel)but.Parent;
            UIControl ctrl = (UIControl)ptp.Tag;
            foreach (Control ct in ptp.Controls) {
                if (ct is TextBox) {
                    txt = (TextBox)ct;break;
                }
            }
            FrmSizeSelect fcs = new FrmSizeSelect();
            fcs.SizeUic= (UIControl)but.Tag;
            fcs.Txt = txt;
            fcs.ShowDialog();
            ptp.SubmitStr = FrmSizeSelect.SubmitStr;
            ptp.RefreshValue();
        }

        /// <summary>
        /// Passes the color groups, the current color text and the remark kept in the box's Tag to
        /// the dialog through static members, plus the color-picture dictionary from the button
        /// Tag. That dictionary is created on first use and stays on the button, so later openings
        /// edit the same one. After the dialog closes, whatever the result, the text, remark,
        /// colors, values and SubmitStr are copied back.
        /// </summary>
        private void ButC_Click(object sender, EventArgs e)
        {
            TextBox txt = null;
            Button but = (Button)sender;
            PtPanel ptp = (PtPanel)but.Parent;
            UIControl ctrl = (UIControl)ptp.Tag;
            foreach (Control ct in ptp.Controls)
            {
                if (ct is TextBox)
                {
                    txt = (TextBox)ct; break;
                }
            }
            FrmColorSelet fcs = new FrmColorSelet();
            FrmColorSelet.ColorGroups = ctrl.ColorGroups;
            FrmColorSelet.ColorText = txt.Text;
            FrmColorSelet.RemarkText = (txt.Tag == null ? "" :txt.Tag.ToString());
            if (but.Tag == null)
            {
                but.Tag = new Dictionary<string, string>();
            }
            fcs.ColorsDic = (Dictionary<string, string>)but.Tag;
            fcs.ShowDialog();
            txt.Text = FrmColorSelet.ColorText;
            txt.Tag = FrmColorSelet.RemarkText;
            ptp.ColorPic = fcs.ColorsDic;
            ptp.VText = txt.Text;
            ptp.Value = FrmColorSelet.ColorValues;
            ptp.SubmitStr = "\"" + ptp.ID + "\":" + FrmColorSelet.SubmitDataStr;
            ptp.RefreshValue();
        }

        /// <summary>
        /// Shared by pop_multiple and sku_listbox panels: every text box of the panel is handed to
        /// the dialog, and the last one is read afterwards. The options are loaded as text/value
        /// pairs, and after the dialog the static SubmitStr is wrapped in square brackets under the
        /// ID. VText is the box text, and Value is the box Tag, or empty when it has none.
        /// </summary>
        private void But_Click(object sender, EventArgs e)
        {
            Button but = (Button)sender;
            PtPanel ptp = (PtPanel)but.Parent;
            UIControl uic = (UIControl)ptp.Tag;

            FrmMutiSelect fms = new FrmMutiSelect();
            TextBox txt = null;
            foreach (Control ctrl in ptp.Controls)
            {
                if (ctrl is TextBox)
                {
                    fms.setTextBox((TextBox)ctrl);
                    txt = (TextBox)ctrl;
                }
            }
            foreach (Option opt in uic.Options)
            {
                fms.AddItems(opt.Text, opt.Value);
            }
            fms.StartPosition = FormStartPosition.CenterScreen;
            fms.ShowDialog();
            ptp.SubmitStr = "\"" + ptp.ID + "\":[";
            ptp.SubmitStr += FrmMutiSelect.SubmitStr;
            ptp.SubmitStr += "]";
            ptp.VText = txt.Text;
            ptp.Value = (txt.Tag == null ? "" : txt.Tag.ToString());
            ptp.RefreshValue();
        }
        /// <summary>
        /// 智能匹配筛选控件
        /// </summary>
        /// <param name="title"></param>
        /// <param name="isGorup"></param>
        /// <returns></returns>
        public List<UIControl> SmartMatch(String title, Boolean isGorup)
        {
            // Collects controls whose title contains the given text across all groups, in
            // depth-first order with each node before its children, so callers that use entry 0
            // get the first such node. "*" and an empty title match every control. With isGorup
            // false only leaves and frames qualify. Disabled nodes are left out, but their
            // children are still searched.
            List<UIControl> rstList = new List<UIControl>();
            foreach (UIGroup ug in this.Groups)
            {
                findContral(ref rstList, ug.Controls, title, isGorup);
            }
            return rstList;
        }
        /// <summary>
        /// 查找数字化控件
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="isGorup"></param>
        /// <returns></returns>
        public UIControl SmartMatchByID(String ID, Boolean isGorup)
        {
            // Looks up a control by exact ID with the same filters as SmartMatch, and returns the
            // first in depth-first order, or null when there is none.
            List<UIControl> rstList = new List<UIControl>();
            foreach (UIGroup ug in this.Groups)
            {
                findContralById(ref rstList, ug.Controls, ID, isGorup);
            }
            if (rstList.Count >0)
            {
                return rstList[0];
            }
            else {
                return null;
            }
        }

        private void findContral(ref List<UIControl> outList, List<UIControl> findList, String title,bool isGorup)
        {
            foreach (UIControl uc in findList)
            {
                if ((isGorup || uc.Items.Count == 0 || uc.Type == "frame") && !uc.Disable&&(uc.Title.IndexOf(title) >= 0 || title.IndexOf("ctrl.Title") >= 0|| title== "*"))
                {
                    outList.Add(uc);
                }
                // The search continues into the children even after a match, so a group and its
                // matching descendants can both be returned.
                findContral(ref outList, uc.Items, title, isGorup);
            }
        }
        public void findContralById(ref List<UIControl> outList, List<UIControl> findList, String ID, bool isGorup)
        {
            foreach (UIControl uc in findList)
            {
                if ((isGorup || uc.Items.Count == 0 || uc.Type == "frame") && !uc.Disable && uc.ID == ID)
                {
                    // Returning ends the scan of this list level only, so levels above keep
                    // searching; the first match is nonetheless the first entry, which
                    // SmartMatchByID returns.
                    outList.Add(uc);return;
                }
                findContralById(ref outList, uc.Items, ID, isGorup);
            }
        }
        /// <summary>
        /// Sends the same category query as GetSubmitStr2, with the brand name as query text.
        /// Returns the extra controls of the first data entry that parses as an object, or an empty
        /// list when that entry has no async part, the reply has no data array, or no entry parses.
        /// Unlike the submit path, the entry's text is not compared with brandName here.
        /// </summary>
        private List<UIControl> getBrandExCtrl(string brandName)
        {
            BaseToolsCls bls = new BaseToolsCls();
            string purl = "https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&pid=20000&catId="+ CateID + "&module=query&q=" + brandName + "&mode=search";
            string rsd = bls.OpenUrl(purl, "get", "", true, null, System.Text.Encoding.GetEncoding("utf-8")).Replace("\r","").Replace("\n", "").Replace(" ","");

            string a = "data\":[";
            string b = "]";
            List<string> Inputs = BaseTools.str_FindStr(rsd, a, b, 0, true, false, false, "[", "]", "", "");
            List<object> BaseList = JsonConvert.DeserializeObject<List<object>>(Inputs.Count > 0 ? Inputs[0] : "[]");
            foreach (var vs in BaseList) {
                Dictionary<string, object> tSPanelUIC = null;
                try
                {
                    tSPanelUIC = JsonConvert.DeserializeObject<Dictionary<string, object>>(vs.ToString());
                }
                catch {
                    continue;
                }
                if (tSPanelUIC.ContainsKey("async") && tSPanelUIC["async"] != null && tSPanelUIC["async"].ToString() != "{}")
                {
                    TaobaoTools ttls = new TaobaoTools();
                    return ttls.getExControls(tSPanelUIC["async"].ToString());
                }
                else {
                    return new List<UIControl>();
                }

            }
            return new List<UIControl>();
        }
       
    }
}
