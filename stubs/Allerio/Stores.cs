// Stand-in for the store plugin's namespace Stores: the game only names it in a using.
namespace Stores { }
