// Stand-in for the Rewired input package: the game uses nothing of it but the namespace. A namespace
// with no type in it is not written into the assembly, so one empty internal class carries it.
namespace Rewired { internal static class NamespaceHolder { } }
