using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HostStandIn;

namespace BrareVel.Tests
{
    /// <summary>
    /// Every test starts with the stand-in host built from the plug-in's own component description,
    /// a configuration, and a MAQ20-COM4 coupler the user added (system number 1).
    /// </summary>
    public abstract class HostTestBase
    {
        protected readonly Host host;
        protected readonly HostNode configuration;
        protected readonly HostNode coupler;

        protected HostTestBase()
        {
            host = new Host(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrareVel.components.xml"));
            configuration = host.Create("MAQ20", null);
            coupler = host.UserAdd(configuration, "MAQ20-COM4");
        }

        protected static List<string> Names(IEnumerable<HostNode> nodes)
        {
            return nodes.Select(n => n.Name).ToList();
        }

        protected static List<string> Numbered(string prefix, int count, string suffix = "")
        {
            return Enumerable.Range(0, count).Select(i => prefix + i + suffix).ToList();
        }
    }
}
