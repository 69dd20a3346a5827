// Stand-in for the store plugin's namespace Stores: the game only names it in a using, and a namespace
// reaches another assembly only through a type in it.
namespace Stores { internal static class Empty { } }
