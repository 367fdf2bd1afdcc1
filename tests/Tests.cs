/*
 * Tests XslUtil.GetLinkedItemIDs against items where A's field {F} points to T and B, and B's
 * field {G} points to T. The constructor builds master links and makes master the context. Each
 * test loads its own web database, rebuilds, and checks the referrer IDs, joined with pipes, for a
 * node with id {T}.
 */
#:package xunit.v3@3.2.2
#:project ../src/LawyerPractices.csproj
#:property PublishAot=false
using System.Xml.Linq;
using System.Xml.XPath;
using LawyerPractices;
using LawyerPractices.Xml.Xsl;
using Sitecore;
using Sitecore.Configuration;
using Sitecore.Data;
using Xunit;

public class LinkTests
{
    const string Content = """
        <items><item id="{F}" name="Related Pages"/><item id="{G}" name="G"/><item id="{T}" name="T"/>
        <item id="{A}" name="A"><field id="{F}">{T}|{B}</field></item><item id="{B}" name="B"><field id="{G}">{T}</field></item></items>
        """;
    readonly XslUtil util = new();

    // "master" links, not to be listed for "web" items; the context until a test sets "web".
    public LinkTests() => Globals.LinkDatabase.Rebuild(Context.Database = Load("master", Content));

    /// <summary>
    /// Replaces any database registered under the same name.
    /// </summary>
    static Database Load(string name, string content) => Factory.Databases[name] = new Database(name, XDocument.Parse(content));

    /// <summary>
    /// The "none" path selects nothing.
    /// </summary>
    static XPathNodeIterator T(string path = "item") => XDocument.Parse("<item id='{T}'/>").CreateNavigator().Select(path);

    [Fact]
    public void EventHandlerRebuildsWeb()
    {
        // In this web copy A links only to B, so B is T's sole web referrer, while master still
        // holds A's link.
        var web = Load("web", Content.Replace("{T}|{B}", "{B}"));
        new WebLinkDatabaseRebuilder().Process(this, EventArgs.Empty);
        Context.Database = web;
        Assert.Equal("{B}", util.GetLinkedItemIDs(T()));
    }

    [Fact]
    public void ListsReferrersOfOwnDatabaseByField()
    {
        Context.Database = Load("web", Content);
        new WebLinkDatabaseRebuilder().Run();
        Assert.Equal("{A}|{B}", util.GetLinkedItemIDs(T()));
        // Matches item {F}, named "Related Pages", ignoring case, so B, which links through {G},
        // is excluded.
        Assert.Equal("{A}", util.GetLinkedItemIDs(T(), "RELATED PAGES"));
        // An empty field name applies no field filter.
        Assert.Equal("{A}|{B}", util.GetLinkedItemIDs(T(), ""));
        Assert.Empty(util.GetLinkedItemIDs(T("none")));
    }
}
