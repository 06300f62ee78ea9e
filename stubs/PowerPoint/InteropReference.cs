// Compiled only into the host's reference copy of the add-in's interop types (PowerPoint.csproj):
// there TypeIdentifier resolves to these plain attributes, so the compiler takes the types as
// ordinary ones. Mono has no type equivalence, so at run time the host uses the add-in's own.
namespace Microsoft.Office.Interop.PowerPoint
{
    internal class TypeIdentifierAttribute : System.Attribute
    {
        public TypeIdentifierAttribute() { }
        public TypeIdentifierAttribute(string scope, string identifier) { }
    }
}

namespace Microsoft.Office.Core
{
    internal class TypeIdentifierAttribute : System.Attribute
    {
        public TypeIdentifierAttribute() { }
        public TypeIdentifierAttribute(string scope, string identifier) { }
    }
}
