/*
 * Builds the separator-joined product dictionary for another site's page on top of CommonFind from
 * K3CommonTools. It adds main images, detail images, colours, property names and SKU records.
 * Get_GoodInfo then turns that dictionary into a Model.GoodInfo through the inherited getGoodInfo,
 * which splits on the same "*M*-*FG2*" separator used for joining here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PTTools
{
    public class bao66Tools : K3CommonTools, I_PtTools
    {
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> Info = new Dictionary<string, string>();
            Info = CommonFind(GoodPageStr);
            List<string> ColorStr_List = new List<string>();
            List<string> picStr_List = new List<string>();
            List<string> mainpicStr_List = new List<string>();
            string minPriceStr = "";
            string maxPriceStr = "";
            // CommonFind's result must contain "商品价格", or the indexer throws KeyNotFoundException.
            // That price is passed to the SKU builder as maxPriceStr.
            maxPriceStr = Info["商品价格"];


            string sSign = "\"img_slide";
            string lSign = "下载记录</a>";
            List<string> tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
            // When the first end marker is missing, the image block ends at the next "<div class="
            // instead. If neither is found, tmpstr_List[0] below throws.
            if (tmpstr_List.Count == 0)
            {
                lSign = "<div class=";
                tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
            }
            sSign = "data-big=\"";
            lSign = "\"";
            tmpstr_List = BaseTools.str_FindStr(tmpstr_List[0], sSign, lSign, 0);
            string mainpicStr = "";
            foreach (string str1 in tmpstr_List)
            {
                if (mainpicStr != "")
                {
                    mainpicStr = mainpicStr + "*M*-*FG2*" + str1;
                }
                else
                {
                    mainpicStr = str1;
                }
            }
            Info.Add("商品主图", mainpicStr);


            sSign = "id=\"productmemo\"";
            lSign = "下载列表</div>";
            tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
            // The same fallback is used for the description block: it ends at the next "<script"
            // when the download-list marker is absent.
            if (tmpstr_List.Count == 0)
            {
                lSign = "<script";
                tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
            }
            sSign = "http://img.";
            lSign = "_750x750.jpg";
            tmpstr_List = BaseTools.str_FindStr(tmpstr_List[0], sSign, lSign, 0, false, false, false, "http://img.", "_750x750.jpg");
            string DetailimgList = "";
            foreach (string str1 in tmpstr_List)
            {
                if (DetailimgList != "")
                {
                    DetailimgList = DetailimgList + "*M*-*FG2*" + str1;
                }
                else
                {
                    DetailimgList = str1;
                }
            }
            Info.Add("商品详情图", DetailimgList);


            sSign = "颜色分类：";
            lSign = "</p>";
            tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
            string ColorStr = "";



            // The colour text is split on ';' without removing empty parts. "A;B;" gives "A", "B"
            // and "", which joins to "A*M*-*FG2*B*M*-*FG2*", and getGoodInfo's split later drops
            // the empty part.
            ColorStr_List = tmpstr_List[0].Replace("\n", "").Trim().Split(new char[] { ';' }).ToList();
            if (ColorStr_List.Count > 0)
            {
                for (int i = 0; i < ColorStr_List.Count; i++)
                {
                    if (ColorStr != "")
                    {
                        ColorStr = ColorStr + "*M*-*FG2*" + ColorStr_List[i];
                    }
                    else
                    {
                        ColorStr = ColorStr_List[i];
                    }
                }
            }
            Info.Add("商品颜色", ColorStr);


            sSign = "id=\"propsul";
            lSign = "</div>";
            tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 0);
            // Keeps the text from each search title up to the next ':', trimmed. getGoodInfo gives
            // a property without a ':' an empty value.
            sSign = "title=\"点击搜索：";
            lSign = ":";
            tmpstr_List = BaseTools.str_FindStr(tmpstr_List[0], sSign, lSign, 0);
            string PropertyStr = "";
            foreach (string str1 in tmpstr_List)
            {
                if (PropertyStr != "")
                {
                    PropertyStr = PropertyStr + "*M*-*FG2*" + str1.Trim();
                }
                else
                {
                    PropertyStr = str1.Trim();
                }
            }
            Info.Add("商品属性", PropertyStr);

            List<string> SKUMap_List = new List<string>();
            // minPriceStr is still "" at this call, so the SKU builder gets only the page price.
            SKUMap_List = GetSkuMapStr(mainpicStr_List, ColorStr_List, picStr_List, maxPriceStr, minPriceStr);
            if (mainpicStr_List.Count > 0 && ColorStr_List.Count > 0 && picStr_List.Count > 0)
            {
                // When the colour count and SKU image count differ, the key holds a message string
                // instead of records.
                if (ColorStr_List.Count == picStr_List.Count)
                {
                    Info.Add("商品SKU图构造", String.Join("*M*-*FG2*", SKUMap_List.ToArray()));
                }
                else
                {
                    Info.Add("商品SKU图构造", "颜色数与SKU图数量不一致!");
                }
            }
            else
            {
                Info.Add("商品SKU图构造", String.Join("*M*-*FG2*", SKUMap_List.ToArray()));
            }
            return Info;
        }

        public Model.GoodInfo Get_GoodInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            // Parses the page into the separator-joined dictionary and converts it with
            // getGoodInfo. Any exception from either step reaches the caller.
            Dictionary<string, string> Info = Get_ItemInfo( GoodPageStr, Sku0,  IsGoodId_Code,  IsColor_SkuPic);
            Model.GoodInfo goodInfo = getGoodInfo(Info);
            return goodInfo;
        }

        public string Login(string uName, string passwd)
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotImplementedException();
        }

        public Model.Category_List Get_Category()
        {
            throw new NotImplementedException();
        }

        public Model.Category_List Get_Category(string cateID)
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, string> Get_Brands(string CategoryID)
        {
            throw new NotImplementedException();
        }
    }
}
