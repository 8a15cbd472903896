// Stand-in for Unity's engine assembly: Unity is not rebuilt here.
// Layout.cs names the namespace and uses none of its types, so it stays empty.
namespace UnityEngine
{
}
