/*
 * Reads a saved product page from disk and prints what the chosen site's scraper extracts from it.
 * The first argument selects the scraper through PTCommonTools.getPT. A wrong argument count, or a
 * null scraper, prints the usage and exits with 1. Get_GoodInfo is tried first, and when it
 * returns null the raw key/value map from Get_ItemInfo is printed instead.
 */
using System;
using System.IO;
using System.Linq;
using PTTools;
using PTTools.Model;
using TalleRa;

/// <summary>
/// Parses a saved product page: ParsePage &lt;site&gt; &lt;page file&gt;, e.g. ParsePage K3 tests/data/k3.html.
/// </summary>
class Program
{
    static int Main(string[] args)
    {
        try
        {
            // Because the count is checked first, getPT is never called with a missing site
            // argument.
            I_PtTools pt = args.Length == 2 ? PTCommonTools.getPT(args[0]) : null;
            if (pt == null)
            {
                Console.WriteLine("usage: ParsePage <site> <page file>   (sites: taobao, jd, tianmao, 1688, mogujie, K3, bao66, xingfujie, go22mm, sooxie, mmgg, hznzcn, juanpi, suning, wbssfs, zhe800, 3e3e)");
                return 1;
            }
            string page = File.ReadAllText(args[1]);
            GoodInfo good = pt.Get_GoodInfo(page, 1, 1, 1);
            if (good == null)
            {
                foreach (var kv in pt.Get_ItemInfo(page, 1, 1, 1))
                    Console.WriteLine(kv.Key + ": " + kv.Value);
                return 0;
            }
            Console.WriteLine("标题: " + good.Title);
            Console.WriteLine("价格: " + good.Price);
            Console.WriteLine("主图: " + string.Join(", ", good.MainImagePath));
            Console.WriteLine("详情图: " + string.Join(", ", good.DetailsImagePath));
            foreach (var spec in good.Specification)
                Console.WriteLine(spec.Key + ": " + string.Join(", ", spec.Value.Keys));
            // A property with an empty value prints as the bare key; any other prints as
            // key:value.
            Console.WriteLine("属性: " + string.Join(", ", good.PropertyDic.Select(p => p.Key + (p.Value == "" ? "" : ":" + p.Value))));
            foreach (SKU sku in good.SkuMap.Values)
                Console.WriteLine("SKU: " + string.Join(" ", sku.Specification.Values) + " " + sku.Price + " 库存" + sku.Stock);
            return 0;
        }
        finally
        {
            // Runs on every exit path, including the usage return and any thrown exception.
            AppLog.AboutThread();
        }
    }
}
