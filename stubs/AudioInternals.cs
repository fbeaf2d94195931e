// Stand-in for Unity's engine-internal audio types that the assembly's UnityEngine.Audio argument structs name: empty, unmanaged.
namespace Unity.Audio
{
    public struct ControlHeader {}
    public struct Handle {}
    public struct RealtimeAccess {}

    public struct ProcessorInstance
    {
        public struct AvailableData
        {
            public struct Element {}
        }

        public struct Message {}
        public struct Response {}
    }
}

namespace Unity.Collections
{
    internal struct Namespace {}
}

namespace Unity.Collections.LowLevel.Unsafe
{
    internal struct Namespace {}
}
