// Stand-in for the namespaces of the RAIN AI plug-in: Player.cs and NPCAlly.cs import them and use
// nothing in them.
namespace RAIN.Core
{
}

namespace RAIN.Motion
{
}
