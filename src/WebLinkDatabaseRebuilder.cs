/*
 * Rebuilds the Sitecore link database for the "web" database, either called directly, as an event
 * handler, or through Run.
 */
using System;
using Sitecore.Configuration;
using Sitecore.Data;

namespace LawyerPractices
{
    public class WebLinkDatabaseRebuilder
    {
        public void Process()
        {
            Sitecore.Globals.LinkDatabase.Rebuild(Factory.GetDatabase("web"));
        }

        public void Process(object sender, EventArgs args)
        {
            this.Process();
        }

        public void Run()
        {
            this.Process();
        }
    }
}
