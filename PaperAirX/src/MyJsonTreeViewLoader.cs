/*
 * Turns a JSON document into TreeView nodes: AddTokenNodes sends objects to AddObjectNodes and
 * arrays to AddArrayNodes, which recurse back through it, while plain values add nothing. A
 * container keyed "items" gets no node of its own, and its children join the parent collection
 * instead. Array elements are labeled by NodeText, which appends padding that LoadJsonToTreeView
 * measures from the tree's font and stores in a shared static field.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Drawing;
using LibMyType;

namespace PaperAirX
{
    public static class MyJsonTreeViewLoader
    {
        private static SizeF blankCharSize = new SizeF();
        /// <summary>
        /// Set on each load and read by NodeText; it is empty when measuring failed.
        /// </summary>
        private static string reservedBlankStr = "";

        //有参数的扩展方法需要在方法前加this关键字
        public static void LoadJsonToTreeView(this TreeView treeView, string json, bool m_Home = false)
        {
            if (string.IsNullOrWhiteSpace(json)) return;

            try
            {
                //启动时会出现treeView句柄没就绪的情况
                reservedBlankStr = CalcBlankSize(treeView);
            }
            catch (Exception)
            {
                reservedBlankStr = "";
            }

            // The root must be an object; otherwise Parse throws before any node is added.
            var o = JObject.Parse(json);
            //顶级
            if (m_Home)
            {
                // Home mode wraps the whole document in one node; the root's path is empty, so
                // that node gets no tooltip and an empty Tag.
                AddObjectNodes(o, MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Home"), treeView.Nodes);
                return;
            }
            foreach (JProperty p in o.Properties())
            {
                AddTokenNodes(p.Value, p.Name, treeView.Nodes);
            }
        }

        public static void AddObjectNodes(JObject @object, string name, TreeNodeCollection parent)
        {
            TreeNode treeNode = null;
            // The check ignores case, so "Items" also skips the node.
            if (name.ToLower() != "items")
            {
                 treeNode = new TreeNode(name.Replace("&", "&&"));
                 // The tooltip is the object's own "Path" value; if that property is missing, the
                 // exception is swallowed and no tooltip is set.
                 if (!string.IsNullOrEmpty(@object.Path))
                 {
                     try
                     {
                         treeNode.ToolTipText = @object.GetValue("Path").ToString();
                     }
                     catch (Exception) { }
                 }
                 else
                 {
                     treeNode.ToolTipText =null;
                 }
                // Tag holds the token's JSON path, for example "Folders[2]" for the third element
                // of Folders.
                treeNode.Tag = @object.Path.ToString();
                parent.Add(treeNode);
            }


            foreach (JProperty child in @object.Properties())
            {
                if (treeNode == null)
                {
                    AddTokenNodes(child.Value, child.Name, parent);
                    continue;
                }
                AddTokenNodes(child.Value, child.Name, treeNode.Nodes);
            }
        }

        private static void AddArrayNodes(JArray array, string name, TreeNodeCollection parent)
        {

            TreeNode treeNode = null;
            if (name.ToLower() != "items")
            {
                //插入数组名称
                // Doubled as for an object's node: the tree's owner drawing reads "&" as a prefix.
                treeNode = new TreeNode(name.Replace("&", "&&"));
                parent.Add(treeNode);
            }
            for (int i = 0; i < array.Count; i++)
            {
                // Each element must be an object carrying Name and FileCount, otherwise this
                // throws; the label comes from the element, not from the array key.
                string text = NodeText((JObject)array[i]);

                if (treeNode == null)
                {
                    AddTokenNodes(array[i], text, parent);
                    continue;
                }

                AddTokenNodes(array[i], text, treeNode.Nodes);
            }
        }

        /// <summary>
        /// The name of a folder of the user document with its number of files, as its node shows
        /// them (the node's text is this with its ampersands doubled).
        /// </summary>
        public static string NodeText(JObject folder)
        {
            string text = folder["Name"].ToString() + reservedBlankStr;
            string fileCount = folder["FileCount"].ToString();//选项卡jsonArray属性未等于为FileCount
            // With Name "Docs", FileCount "3" and 14 padding spaces, the result is "Docs", then 16
            // spaces, then "(3)"; an empty FileCount leaves only the padded name.
            if (!string.IsNullOrEmpty(fileCount))
            {
                text = string.Format("{0}  ({1})", text, fileCount);
            }
            return text;
        }

        private static void AddTokenNodes(JToken token, string name, TreeNodeCollection parent)
        {
            if (token is JValue)
            {
                return;
            }
            else if (token is JArray)
            {
                AddArrayNodes((JArray)token, name, parent);
                return;
            }
            else if (token is JObject)
            {

                // Only the value of a top-level property named active has exactly this path, so
                // deeper "active" objects, with paths like "a.active", still appear.
                if (((JObject)token).Path.ToLower() == "active")
                    return;
                else
                {
                    AddObjectNodes((JObject)token, name, parent);
                    return;
                }
            }
        }

       //解决大文本显示问题，在name后面添加若干“空格”
        private static string CalcBlankSize(Control ct)
        {
            StringBuilder sb = new StringBuilder();
            int blank_count = 0;
            int blank_width = 24;//最终非大文本name的最小宽度

            // CreateGraphics needs a window handle, which is why the caller catches failures here.
            using (Graphics g = ct.CreateGraphics())
            {
                blankCharSize = g.MeasureString(" ", ct.Font);
            }

            
            // Adds spaces until their truncated widths reach 24, then adds eight more: a space
            // measuring 4.4 counts as 4, giving six spaces plus eight, fourteen in all.
            while (blank_count < blank_width)
            {
                blank_count += (int)blankCharSize.Width;
                sb.Append(" ");//在name后添加空格
            }

            //增加空格数8，作为长name与短name的缓冲
            for (int i = 0; i < 8; i++)
            {
                sb.Append(" ");
            }
            return sb.ToString();
        }

    }
}
