// Namespaces that the game's files name in their using lines; nothing is taken from them.
namespace AlveZo
{
}

namespace _NM_Enumerator.Base._Manager
{
}
