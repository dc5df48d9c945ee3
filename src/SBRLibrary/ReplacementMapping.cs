using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SBRLibrary
{
    /// <summary>
    /// A replacement table read from its XML text: a root element with
    /// &lt;ReplaceItem&gt;&lt;Key&gt;…&lt;/Key&gt;&lt;Value&gt;…&lt;/Value&gt;&lt;/ReplaceItem&gt; children.
    /// Null or empty text gives an empty table.
    /// </summary>
    public class ReplacementMapping
    {
        public ReplacementMapping(string sReplacementList)
        {
            if (string.IsNullOrEmpty(sReplacementList))
            {
                return;
            }
            ReplaceItemList = XElement.Parse(sReplacementList).Elements("ReplaceItem")
                .Select(r => new FormObject.ReplaceItem { Key = (string)r.Element("Key"), Value = (string)r.Element("Value") })
                .ToList();
        }

        public List<FormObject.ReplaceItem> ReplaceItemList { get; set; } = new List<FormObject.ReplaceItem>();
    }
}
