// Stand-in for Boo.Lang's runtime, which NuGet does not serve: the one member that
// src/FramesPerSecond.cs calls. It is not Boo's code.
namespace Boo.Lang.Runtime {
    public static class RuntimeServices {
        public static object op_Addition(string lhs, string rhs) => lhs + rhs;
    }
}
