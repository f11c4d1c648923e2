// Stands in for Boo.Lang.Runtime.RuntimeServices (UnityScript's runtime helpers, not on NuGet).
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool EqualityOperator(object lhs, object rhs) { return Equals(lhs, rhs); }
    }
}
