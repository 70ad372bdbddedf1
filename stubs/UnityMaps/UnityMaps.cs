// Stand-in for the UnityMaps plug-in: the game only imports its namespace.
namespace UnityMaps
{
}
