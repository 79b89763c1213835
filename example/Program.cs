// The start: does the host program's part through the stand-in host in stubs/, and no more. It
// builds a configuration as a user would, edits one parameter, runs one VO command on the stand-in
// device, and prints the tree with the nodes' statuses.
using System;
using System.Collections.Generic;
using System.IO;
using HostStandIn;

namespace BrareVel.Example
{
    static class Program
    {
        static void Main()
        {
            Host host = new Host(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrareVel.components.xml"));
            HostNode configuration = host.Create("MAQ20", null);
            HostNode coupler = host.UserAdd(configuration, "MAQ20-COM4");
            host.UserAdd(coupler, "MAQ20-KTC");
            host.UserAdd(coupler, "MAQ20-DIOL");
            HostNode vo = host.UserAdd(coupler, "MAQ20-VO");

            host.UserEdit(coupler, "systemNumber", (ushort)3);
            host.UserEdit(vo, "saveDefaults", true);

            Print(configuration, "");
        }

        static void Print(HostNode node, string indent)
        {
            Console.WriteLine(indent + node.Name);
            foreach (string text in node.StatusInformation)
            {
                Console.WriteLine(indent + "  status information: " + text);
            }
            foreach (KeyValuePair<ushort, string> error in node.StatusErrors)
            {
                Console.WriteLine(indent + "  status error " + error.Key + ": " + error.Value);
            }
            foreach (HostNode child in node.Children)
            {
                Print(child, indent + "  ");
            }
        }
    }
}
