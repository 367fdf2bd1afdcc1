/*
 * Loads the web database from the XML file in args[0] and runs WebLinkDatabaseRebuilder. It then
 * transforms that same file with the stylesheet in args[1], exposing XslUtil under
 * urn:lawyerpractices.
 */
#:project ../src/LawyerPractices.csproj
#:property PublishAot=false
// The host's part: args[0] is the "web" database.
using System.Xml.Linq;
using System.Xml.Xsl;
using LawyerPractices;
using LawyerPractices.Xml.Xsl;
using Sitecore.Configuration;
using Sitecore.Data;

Sitecore.Context.Database = Factory.Databases["web"] = new Database("web", XDocument.Load(args[0]));
new WebLinkDatabaseRebuilder().Run();
var transform = new XslCompiledTransform();
transform.Load(args[1]);
var arguments = new XsltArgumentList();
arguments.AddExtensionObject("urn:lawyerpractices", new XslUtil());
transform.Transform(args[0], arguments, Console.Out);
