/*
 * Defines numbered processor function codes and the argument structs for update and message calls.
 * Each struct pairs raw pointers to control or message data with a Self Handle, so reading them
 * needs unsafe code.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Unity.Audio;
using Unity.Collections;
using Unity.Collections.LowLevel.Unsafe;

namespace UnityEngine.Audio
{
    internal enum ProcessorFunction : uint
    {
        /// <summary>
        /// Counting starts at 1, so Update is 2 and OutputRemoved is 6, and a zeroed value matches
        /// no member.
        /// </summary>
        Process = 1,
        Update,

        OutputProcessEarly,
        OutputProcess,
        OutputProcessEnd,
        OutputRemoved
    }

    internal struct UpdateArguments
    {
        internal unsafe ControlHeader* ControlContext;
        internal unsafe ProcessorInstance.AvailableData.Element* FirstElement;
        internal Handle Self;
    }

    internal struct ProcessorRealtimeUpdateArguments
    {
        internal readonly RealtimeAccess Access;
        internal readonly unsafe ProcessorInstance.AvailableData.Element* Head;
        internal readonly Handle Self;
    }

    internal struct MessageArguments
    {
        internal unsafe ControlHeader* Context;
        internal unsafe ProcessorInstance.Message* MessageData;
        internal Handle Self;
        internal ProcessorInstance.Response StatusReturn;
    }
}
