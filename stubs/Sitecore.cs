// Stand-in for the Sitecore host: what LawyerPractices calls.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Links;

namespace Sitecore
{
    public static class Globals { public static LinkDatabase LinkDatabase { get; } = new(); }

    public static class Context { public static Database Database { get; set; } }
}

namespace Sitecore.Configuration
{
    public static class Factory
    {
        public static Dictionary<string, Database> Databases { get; } = new();

        public static Database GetDatabase(string name) => Databases[name];
    }
}

namespace Sitecore.Data
{
    public record Database(string Name, XDocument Content)
    {
        public Dictionary<string, Item> Items => Content.Descendants("item").ToDictionary(e => (string)e.Attribute("id"), e => new Item(this, e));
    }
}

namespace Sitecore.Data.Items
{
    public record Item(Database Database, XElement Element)
    {
        public string ID => (string)Element.Attribute("id");
        public string Key => ((string)Element.Attribute("name")).ToLower();
    }
}

namespace Sitecore.Links
{
    public record ItemLink(string SourceDatabaseName, string SourceItemID, string SourceFieldID, string TargetItemID);

    public class LinkDatabase
    {
        readonly List<ItemLink> links = new();

        public void Rebuild(Database database)
        {
            links.RemoveAll(l => l.SourceDatabaseName == database.Name);
            foreach (var item in database.Items.Values)
                foreach (var field in item.Element.Elements("field"))
                    foreach (var target in field.Value.Split('|'))
                        links.Add(new ItemLink(database.Name, item.ID, (string)field.Attribute("id"), target));
        }

        public ItemLink[] GetReferers(Item item) => links.Where(l => l.TargetItemID == item.ID).ToArray();
    }
}
