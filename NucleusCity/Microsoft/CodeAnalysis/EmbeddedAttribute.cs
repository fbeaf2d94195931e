#pragma warning disable

namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// This is internal in Roslyn, so declare it when needed.
    /// </summary>
    internal sealed class EmbeddedAttribute : System.Attribute {}
}
