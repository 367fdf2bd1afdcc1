/*
 * Returns, as a pipe-separated string for XSLT, the IDs of items that refer to an item. GetItem
 * resolves the first node's id attribute in the context database; the static overload then reads
 * its referrers from the link database and filters them.
 */
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using Sitecore.Data.Items;
using Sitecore.Links;

namespace LawyerPractices.Xml.Xsl
{
    public class XslUtil
    {
        public string GetLinkedItemIDs(XPathNodeIterator item)
        {
            return this.GetLinkedItemIDs(item, null);
        }
        public string GetLinkedItemIDs(XPathNodeIterator item, string field)
        {
            return string.Join("|", GetLinkedItemIDs(GetItem(item), field));
        }

        static string[] GetLinkedItemIDs(Item itm, string field)
        {
            // An empty or "*" field name means no field filter, like null.
            if (field != null)
                if (field == "" || field == "*") field = null;

            if (itm == null) return new string[0];
            var links = Sitecore.Globals.LinkDatabase.GetReferers(itm);

            string[] result = null;

            if (links != null)
            {
                var rlist = new ArrayList();
                var databaseName = itm.Database.Name.ToLower();
                // Keeps referrers from the item's own database, with names compared
                // case-insensitively; a given field must match the source field item's key once
                // lowercased.
                foreach (var link in links)
                    if (link.SourceDatabaseName.ToLower() == databaseName)
                        if (field == null || field.ToLower() == itm.Database.Items[link.SourceFieldID]?.Key)
                            rlist.Add(link.SourceItemID.ToString());
                result = (string[])rlist.ToArray(typeof(string));
            }

            return result;
        }

        public static Item GetItem(XPathNodeIterator xpni)
        {
            if (!xpni.MoveNext()) return null;
            return Sitecore.Context.Database.Items[xpni.Current.GetAttribute("id", "")];
        }
    }
}
