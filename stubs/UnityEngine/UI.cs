// Stand-in for Unity's UnityEngine.UI namespace: the scripts name it in a using line but use none of
// its types (their interface is NGUI's), so it holds nothing of use.
namespace UnityEngine.UI
{
    static class Unused
    {
    }
}
