// Stand-in for the host program's API assembly: the interfaces and types that the plug-in in src/
// uses, with only the members it calls. The host program itself is not available here.
using System.Collections.Generic;
using IPETRONIK.Shared.Types;

namespace IPETRONIK.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// The extension object that the host attaches to every node of the tree.
    /// </summary>
    public interface IMalNodeExtension
    {
        void InitAfterUserCreate();
        void InitAfterLoad();
        void CleanupBeforeUserDelete();
        IMalNode MalNode { get; set; }
    }

    /// <summary>
    /// The extension of the configuration node, told about hardware detection and sync.
    /// </summary>
    public interface IMalConfigurationExtensionV2 : IMalNodeExtension
    {
        void PreDetectHardware();
        void PostDetectHardware();
        void PreSyncHardware();
        void PostSyncHardware();
    }

    /// <summary>
    /// A node of the host's tree: configuration, bus coupler, module, timer or channel.
    /// </summary>
    public interface IMalNode
    {
        string Name { get; set; }
        string TypeName { get; }
        string Comment { get; set; }
        bool Active { get; set; }
        bool Visible { get; set; }
        IMalNodeExtension Extension { get; }
        IMalNodeExtension ParentExtension { get; }
        IMalNode ParentMalNode { get; }
        IMalSystem MalSystem { get; }
        List<IMalNode> ChildMalNodeList { get; }
        List<IMalNodeExtension> ChildExtensionList { get; }
        object GetParameter(string name);
        void SetParameter(string name, object value);
        List<IMalNode> GetChildListOfType(string typeName, bool recursive);
        List<IMalChannel> GetChannelList();
        IMalNode AddComponent(string typeName);
        void MoveComponent(IMalNode node, int index);
        void RemoveComponent(IMalNode node);
        void ExecuteCommand(ushort command, ushort parameter, byte[] reply);
        void AddStatusError(ushort id, string text);
        void AddStatusInformation(string text);
        void RemoveStatus(ushort id);
    }

    /// <summary>
    /// A measurement channel node.
    /// </summary>
    public interface IMalChannel : IMalNode
    {
        double BinaryMax { get; set; }
        double BinaryMin { get; set; }
        double SensorMax { get; set; }
        double SensorMin { get; set; }
        double SampleRate { get; set; }
        double DisplayMin { get; set; }
        double DisplayMax { get; set; }
        string DisplayIdentifier { get; set; }
        double PhysicalMin { get; set; }
        double PhysicalMax { get; set; }
        string PhysicalUnit { get; set; }
        double NoValueValue { get; set; }
        string SpecialTask { get; set; }
        int DigitsAfterDecimalPoint { get; set; }
        DataDirection DataDirection { get; set; }
    }

    /// <summary>
    /// The bus coupler (system) a node sits under.
    /// </summary>
    public interface IMalSystem
    {
        object GetParameter(string name);
    }

    /// <summary>
    /// Sensor mode of a frequency channel; the plug-in uses its numeric values only.
    /// </summary>
    public enum SensorMode
    {
    }
}

namespace IPETRONIK.Shared.Types
{
    /// <summary>
    /// Direction of a channel's data.
    /// </summary>
    public enum DataDirection
    {
        Read,
        Bidirectional,
        INPUT,
        OUTPUT
    }
}
