/*
 * A platform category node linked down to its children and up to its parent. getPath walks the
 * parent links recursively and joins the titles with '>'; a root A with child B and grandchild C
 * gives "A>B>C" for C.
 */
using System;
using System.Collections.Generic;

namespace PTTools.Model
{
    /// <summary>
    /// 平台类目
    /// </summary>
    [Serializable]
    public class Category
    {
        public string ID = "";
        public string Tilte = "";
        /// <summary>
        /// 类目的leaf值
        /// </summary>
        public string Range = "";
        public bool haveChildCate = false;
        public Category_List ChildCategory = new Category_List();
        public Category ParentCategory = null;

        /// <summary>
        /// 从顶级类目到本类目的路径，如"女装>连衣裙"
        /// </summary>
        public string getPath()
        {
            return ParentCategory == null ? Tilte : ParentCategory.getPath() + ">" + Tilte;
        }
    }

    [Serializable]
    public class Category_List : List<Category>
    {
    }
}
