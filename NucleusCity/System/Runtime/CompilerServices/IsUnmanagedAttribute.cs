/*
 * Defines the attribute the C# compiler uses to mark unmanaged generic constraints.
 */
namespace System.Runtime.CompilerServices
{
    internal sealed class IsUnmanagedAttribute : System.Attribute {}
}
