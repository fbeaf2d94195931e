#pragma warning disable

namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// This is internal in Roslyn, so declare it when needed.
    /// </summary>
    internal sealed class EmbeddedAttribute : System.Attribute {}
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed partial class RefSafetyRulesAttribute : System.Attribute
    {
        public RefSafetyRulesAttribute(int a)
        {
            Version = a;
        }
    }
}
