/*
 * Serializable data for one SKU, whose Specification maps property names to option values;
 * GoodInfo matches these values against the form's SKU headers and sends Price, Stock and
 * CustomID.
 */
using System;
using System.Collections.Generic;

namespace PTTools.Model
{
    [Serializable]
    public class SKU
    {
        public string SkuID = "";
        public Dictionary<string, string> Specification = new Dictionary<string, string>();
        public decimal Price = 0;
        public decimal MinPrice = 0;
        public decimal MaxPrice = 0;
        public string SkuImagePath = "";
        public int Stock = 0;
        public bool Shelf = false;
        public string CustomID = "";
        public string BarCode = "";
    }
}
