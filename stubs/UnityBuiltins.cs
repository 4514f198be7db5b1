// Stand-in for UnityScript's runtime helper (UnityScript.Lang), not its code.
namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static float parseFloat(int value) => value;
    }
}
