// Stand-in for the host program's node tree, which is not available here: one class for every
// node (configuration, bus coupler, module, timer, channel), with the members the plug-in uses.
using System.Collections.Generic;
using System.Linq;
using IPETRONIK.IPEmotion.Acquisition.MalApi;
using IPETRONIK.Shared.Types;

namespace HostStandIn
{
    public class HostNode : IMalChannel, IMalSystem
    {
        private readonly Host host;
        private readonly bool isChannel;
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// The children in order.
        /// </summary>
        public readonly List<HostNode> Children = new List<HostNode>();

        /// <summary>
        /// The node's status: errors by id, and information texts in the order they came.
        /// </summary>
        public readonly Dictionary<ushort, string> StatusErrors = new Dictionary<ushort, string>();
        public readonly List<string> StatusInformation = new List<string>();

        public HostNode(Host host, string typeName, bool isChannel, HostNode parent)
        {
            this.host = host;
            this.isChannel = isChannel;
            Parent = parent;
            TypeName = typeName;
            Name = typeName;
            Active = true;
            Visible = true;
        }

        public HostNode Parent { get; private set; }
        public string Name { get; set; }
        public string TypeName { get; private set; }
        public string Comment { get; set; }
        public bool Active { get; set; }
        public bool Visible { get; set; }
        public IMalNodeExtension Extension { get; set; }

        public IMalNode ParentMalNode
        {
            get { return Parent; }
        }

        public IMalNodeExtension ParentExtension
        {
            get { return Parent.Extension; }
        }

        /// <summary>
        /// The bus coupler the node sits under: its ancestor right below the configuration.
        /// </summary>
        public IMalSystem MalSystem
        {
            get
            {
                HostNode node = this;
                while (node.Parent.Parent != null)
                {
                    node = node.Parent;
                }
                return node;
            }
        }

        public List<IMalNode> ChildMalNodeList
        {
            get { return Children.ToList<IMalNode>(); }
        }

        public List<IMalNodeExtension> ChildExtensionList
        {
            get { return Children.Select(c => c.Extension).ToList(); }
        }

        public object GetParameter(string name)
        {
            object value;
            parameters.TryGetValue(name, out value);
            return value;
        }

        public void SetParameter(string name, object value)
        {
            parameters[name] = value;
        }

        public List<IMalNode> GetChildListOfType(string typeName, bool recursive)
        {
            List<IMalNode> list = new List<IMalNode>();
            foreach (HostNode child in Children)
            {
                if (child.TypeName == typeName)
                {
                    list.Add(child);
                }
                if (recursive)
                {
                    list.AddRange(child.GetChildListOfType(typeName, true));
                }
            }
            return list;
        }

        public List<IMalChannel> GetChannelList()
        {
            return Children.Where(c => c.isChannel).ToList<IMalChannel>();
        }

        /// <summary>
        /// Appends a new node of the type, built from the description, and calls no extension.
        /// </summary>
        public IMalNode AddComponent(string typeName)
        {
            HostNode node = host.Create(typeName, this);
            Children.Add(node);
            return node;
        }

        public void MoveComponent(IMalNode node, int index)
        {
            Children.Remove((HostNode)node);
            Children.Insert(index, (HostNode)node);
        }

        public void RemoveComponent(IMalNode node)
        {
            Children.Remove((HostNode)node);
        }

        public void ExecuteCommand(ushort command, ushort parameter, byte[] reply)
        {
            host.Device.Execute(command, parameter, reply);
        }

        public void AddStatusError(ushort id, string text)
        {
            StatusErrors[id] = text;
        }

        public void AddStatusInformation(string text)
        {
            StatusInformation.Add(text);
        }

        public void RemoveStatus(ushort id)
        {
            StatusErrors.Remove(id);
        }

        // The channel properties, kept as they are set.
        public double BinaryMax { get; set; }
        public double BinaryMin { get; set; }
        public double SensorMax { get; set; }
        public double SensorMin { get; set; }
        public double SampleRate { get; set; }
        public double DisplayMin { get; set; }
        public double DisplayMax { get; set; }
        public string DisplayIdentifier { get; set; }
        public double PhysicalMin { get; set; }
        public double PhysicalMax { get; set; }
        public string PhysicalUnit { get; set; }
        public double NoValueValue { get; set; }
        public string SpecialTask { get; set; }
        public int DigitsAfterDecimalPoint { get; set; }
        public DataDirection DataDirection { get; set; }
    }
}
