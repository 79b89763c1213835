// Stand-in for the acquisition host program, which is not available here: it reads the plug-in's
// component description, builds the node tree with an extension on every node, and calls the
// extensions where the host program would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using IPETRONIK.IPEmotion.Acquisition.MalApi;

namespace HostStandIn
{
    public class Host
    {
        private readonly Dictionary<string, XElement> components;
        private readonly Assembly plugIn;
        private readonly string extensionNamespace;

        /// <summary>
        /// The device that every node's ExecuteCommand reaches.
        /// </summary>
        public Device Device = new Device();

        public Host(string descriptionFile)
        {
            XElement root = XElement.Load(descriptionFile);
            plugIn = Assembly.Load((string)root.Attribute("assembly"));
            extensionNamespace = (string)root.Attribute("namespace");
            components = root.Elements().ToDictionary(e => (string)e.Attribute("type"));
        }

        /// <summary>
        /// Creates a node of a component type with its default name, parameters, extension and
        /// children, and calls no extension.
        /// </summary>
        public HostNode Create(string typeName, HostNode parent)
        {
            XElement description = components[typeName];
            HostNode node = new HostNode(this, typeName, description.Name == "channel", parent);
            foreach (XElement parameter in description.Elements("parameter"))
            {
                node.SetParameter((string)parameter.Attribute("name"), DefaultValue(parameter));
            }
            Type extensionType = plugIn.GetType(extensionNamespace + "." + (string)description.Attribute("extension"), true);
            node.Extension = (IMalNodeExtension)Activator.CreateInstance(extensionType);
            node.Extension.MalNode = node;
            foreach (XElement child in description.Elements("child"))
            {
                int count = (int?)child.Attribute("count") ?? 1;
                for (int i = 0; i < count; i++)
                {
                    node.Children.Add(Create((string)child.Attribute("type"), node));
                }
            }
            return node;
        }

        /// <summary>
        /// A user's "add": the new node is appended to the parent, then told that the user created it.
        /// </summary>
        public HostNode UserAdd(HostNode parent, string typeName)
        {
            HostNode node = (HostNode)parent.AddComponent(typeName);
            node.Extension.InitAfterUserCreate();
            return node;
        }

        /// <summary>
        /// A user's parameter edit: the bound validation function, then the value is stored as given,
        /// then the bound notification function. A non-empty answer of the validation refuses the
        /// value, which is then not stored; that answer is returned.
        /// </summary>
        public string UserEdit(HostNode node, string name, object value)
        {
            XElement parameter = components[node.TypeName].Elements("parameter")
                .First(p => (string)p.Attribute("name") == name);
            string refusal = Call(node, (string)parameter.Attribute("validation"), value) as string;
            if (!string.IsNullOrEmpty(refusal))
            {
                return refusal;
            }
            node.SetParameter(name, value);
            Call(node, (string)parameter.Attribute("notification"), value);
            return string.Empty;
        }

        /// <summary>
        /// After a configuration is loaded: InitAfterLoad of every node, each before its children.
        /// </summary>
        public void Load(HostNode node)
        {
            node.Extension.InitAfterLoad();
            foreach (HostNode child in node.Children.ToList())
            {
                Load(child);
            }
        }

        public void DetectHardware(HostNode configuration)
        {
            IMalConfigurationExtensionV2 extension = (IMalConfigurationExtensionV2)configuration.Extension;
            extension.PreDetectHardware();
            extension.PostDetectHardware();
        }

        public void SyncHardware(HostNode configuration)
        {
            IMalConfigurationExtensionV2 extension = (IMalConfigurationExtensionV2)configuration.Extension;
            extension.PreSyncHardware();
            extension.PostSyncHardware();
        }

        private static object Call(HostNode node, string function, object value)
        {
            if (function == null)
            {
                return null;
            }
            MethodInfo method = node.Extension.GetType().GetMethod(function, new[] { typeof(object) });
            return method.Invoke(node.Extension, new[] { value });
        }

        private static object DefaultValue(XElement parameter)
        {
            string typeName = (string)parameter.Attribute("type");
            string text = (string)parameter.Attribute("default");
            Type type = Type.GetType("System." + typeName)
                ?? typeof(IMalNode).Assembly.GetTypes().First(t => t.Name == typeName);
            if (type.IsEnum)
            {
                return Enum.ToObject(type, int.Parse(text, CultureInfo.InvariantCulture));
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
